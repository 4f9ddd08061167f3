using System;
using System.Diagnostics;
using System.Windows.Forms;
using Milaria.Forms;
using Milaria.Services.Clock.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /// <summary>
    /// ViewFactory(Factory pattern)
    /// ビューを生成するクラスです。
    /// </summary>
    public class ViewFactory
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// メインビューを生成します。
        /// </summary>
        ///
        /// <returns>IMainView オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IMainView CreateMainView() => new MainForm();

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// メニュービューを生成します。
        /// </summary>
        ///
        /// <remarks>
        /// メインビューが MainForm の場合は、MenuView プロパティに設定されている
        /// IMenuView オブジェクトを返却します。
        /// </remarks>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IMenuView オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IMenuView CreateMenuView(IMainView hint)
        {
            // A MainForm already owns its menu, so its MenuView is returned instead of a new one;
            // any other main view gets a fresh SideMenu that nothing else holds.
            return hint is MainForm f ? f.MenuView : new SideMenu();
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// コンテンツビューを生成します。
        /// </summary>
        ///
        /// <remarks>
        /// メインビューが MainForm の場合は、WebView プロパティに設定されている
        /// IWebControl オブジェクトを返却します。
        /// </remarks>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IWebControl オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IWebControl CreateWebView(IMainView hint)
        {
            // The web view is shared with the MainForm rather than created, so presenters talk to
            // the control that is actually on screen. Other main views get a new, unattached
            // WebControl.
            return hint is MainForm f ? f.WebView : new WebControl();
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 時刻表示ビューを生成します。
        /// </summary>
        ///
        /// <remarks>
        /// メニュービューが SideMenu の場合は、ClockView プロパティに
        /// 設定されている IClockControl オブジェクトを返却します。
        /// </remarks>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IClockControl オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IClockControl CreateClockView(IMenuView hint)
        {
            // A SideMenu keeps its own ClockPanel inside its layout, so that instance is handed
            // out; returning a new ClockPanel there would leave the presenter driving a control
            // that is never shown.
            return hint is SideMenu m ? m.ClockView : new ClockPanel();
        }


        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 設定ビューを表示します
        /// </summary>
        ///
        /// <param name="settings">設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public virtual void ShowSettingsView(SettingsFolder settings, IAggregator events)
        {
            // The form is created before the presenter because the presenter binds to it in its
            // constructor.
            using (var view = new SettingsForm())
            using (new SettingsPresenter(view, settings, events))
            {
                // ShowDialog blocks until the settings window closes, so the presenter stays alive
                // for the whole dialog and is disposed only afterwards, detaching its handlers.
                view.ShowDialog();
            }
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 指定した URI を表示します。
        /// </summary>
        ///
        /// <param name="uri">URI</param>
        ///
        /* ----------------------------------------------------------------- */
        public virtual void ShowWebView(Uri uri) => Process.Start(uri.ToString());

        #endregion
    }
}
