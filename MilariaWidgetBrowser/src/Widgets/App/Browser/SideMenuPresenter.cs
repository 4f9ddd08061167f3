/* ------------------------------------------------------------------------- */
///
/// SideMenuPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Windows.Forms;
using Milaria.Forms;
using Milaria.Widgets.Conversions;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// SideMenuPresenter
    ///
    /// <summary>
    /// SideMenu 用のプレゼンタークラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SideMenuPresenter : PresenterBase<IMenuView, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SideMenuPresenter
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="view">ビュー</param>
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public SideMenuPresenter(IMenuView view,
            SettingsFolder settings, IEventAggregator events) :
            base(view, settings, events)
        {
            // The web menu and clock presenters are created here and not stored. The clock view is
            // taken from this menu view through the factory.
            new WebMenuPresenter(View.WebView, settings, events);
            new ClockPresenter(Views.CreateClockView(View), settings, events);

            // The menu view shares the aggregator so that its events reach the same subscribers.
            View.EventAggregator = EventAggregator;

            // Model is the shared settings, so any ContentType change, from a command or another
            // presenter, reselects the menu item.
            EventAggregator.GetEvents()?.Load.Subscribe(WhenLoad);
            Model.PropertyChanged += (s, e) => WhenChanged(e.PropertyName);
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// ロード時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenLoad() => Sync(() =>
        {
            // The saved content is selected before Selected is attached, so this first selection
            // does not run WhenSelected and does not write back to the settings.
            View.Select(Model.Value.ContentType);
            View.Selected += WhenSelected;
        });

        /* ----------------------------------------------------------------- */
        ///
        /// WhenChanged
        ///
        /// <summary>
        /// 設定項目が変更された時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenChanged(string name)
        {
            // Only ContentType affects which menu item is selected.
            if (name != "ContentType") return;
            // Selection is done through Sync because the settings can be changed from code paths
            // other than the UI.
            Sync(() => View.Select(Model.Value.ContentType));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSelected
        ///
        /// <summary>
        /// 項目が選択された時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenSelected(object s, ValueCancelEventArgs<ContentType> e)
        {
            // The comparisons below use e.Value.GetContent(), while the value stored on acceptance
            // is e.Value itself.
            var content = e.Value.GetContent();

            // Logo, Help, LogoS and RSS cannot be chosen from the menu. The selection is cancelled
            // and the settings stay unchanged.
            if (content == ContentType.Logo ||
                content == ContentType.Help ||
                content == ContentType.LogoS ||
                content == ContentType.RSS)
            {
                e.Cancel = true;
            }
            else if (content == ContentType.Settings)
            {
                // Settings is cancelled as a selection as well. It only raises the event that
                // opens the dialog.
                e.Cancel = true;
                EventAggregator.GetEvents()?.Settings.Publish();
            }
            else
            {
                // Storing the value raises the ContentType change that reaches WhenChanged here
                // and the web menu and clock presenters.
                Model.Value.ContentType = e.Value;
                e.Cancel = false;
            }
        }

        #endregion
    }
}
