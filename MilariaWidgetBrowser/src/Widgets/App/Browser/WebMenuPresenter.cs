/* ------------------------------------------------------------------------- */
///
/// WebMenuPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Windows.Forms;
using Milaria.Widgets.Conversions;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebMenuPresenter
    ///
    /// <summary>
    /// Web メニュー用のプレゼンタークラスです
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WebMenuPresenter : PresenterBase<IWebView, WebMenuFacade, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebMenuPresenter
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
        public WebMenuPresenter(IWebView view,
            SettingsFolder settings, IEventAggregator events) :
            base(view, new WebMenuFacade(settings, events), settings, events)
        {
            #region Model settings

            // When the network becomes available again, the current menu page is reloaded. Losing
            // the connection triggers nothing.
            Network.AvailabilityChanged += (s, e) => WhenNetworkChanged(e.IsAvailable);

            #endregion

            #region Presenter settings
            
            // These subscriptions tie the aggregator's Load, Refresh and Help events to this
            // presenter.
            EventAggregator.GetEvents()?.Load.Subscribe(WhenLoad);
            EventAggregator.GetEvents()?.Refresh.Subscribe(WhenRefresh);
            EventAggregator.GetEvents()?.Help.Subscribe(WhenHelp);

            // ContentType changes load the new page. A full settings reload is treated as a
            // refresh.
            Settings.PropertyChanged += (s, e) => WhenSettingsChanged(e.PropertyName);
            Settings.Loaded          += (s, e) => WhenRefresh();

            // The user agent is set and the loading page shown right away, before the Load event
            // picks the real page.
            View.UserAgent = Settings.UserAgent;
            View.Start(Properties.Resources.Loading);

            // Refresh is assigned before Start, so the facade's hourly timer can reach
            // WhenRefresh.
            Model.Refresh = WhenRefresh;
            Model.Start();

            #endregion
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// Web ページを再読み込み中かどうかを示す値を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Refresh { get; private set; }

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
            // Navigation handlers are attached on Load, and only then is the page for the saved
            // content shown.
            View.BeforeNewWindow += WhenBeforeNewWindow;
            View.DocumentCompleted += (s, e) => WhenCompleted(e.Url);
            ShowMenu(Settings.Value.ContentType);
        });

        /* ----------------------------------------------------------------- */
        ///
        /// WhenHelp
        ///
        /// <summary>
        /// Help メニューを開く時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenHelp() => Settings.Value.ContentType = ContentType.Help;

        /* ----------------------------------------------------------------- */
        ///
        /// WhenRefresh
        ///
        /// <summary>
        /// Web ページを再読み込みする際に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenRefresh()
        {
            // Setting Refresh makes ShowMenu skip ExecuteBegin and makes the next WhenCompleted
            // skip ExecuteEnd. The main view is therefore left alone during a reload.
            Refresh = true;
            ShowMenu(Settings.Value.ContentType);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenNetworkChanged
        /// 
        /// <summary>
        /// ネットワークに接続状況が変化した時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenNetworkChanged(bool available)
        {
            // Only a change to available triggers a reload.
            if (available) ShowMenu(Settings.Value.ContentType);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSettingsChanged
        /// 
        /// <summary>
        /// 設定プロパティが更新された時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenSettingsChanged(string name)
        {
            // Other property names are ignored.
            if (name != "ContentType") return;
            ShowMenu(Settings.Value.ContentType);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenCompleted
        /// 
        /// <summary>
        /// 画面の表示が完全に行われたきに呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenCompleted(Uri uri)
        {
            // The finally block clears Refresh after every completed document, including the early
            // return. Only the first completion after a refresh is skipped.
            try
            {
                if (Refresh) return;
                var target = Model.GetUri();
                // ExecuteEnd publishes BrowseEnd with the headline URI, which WebPresenter may
                // then load.
                if (uri.Host == target.Host && uri.AbsolutePath == target.AbsolutePath) Model.ExecuteEnd();
            }
            finally { Refresh = false; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBeforeNewWindow
        /// 
        /// <summary>
        /// ウィンドウを開く前に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenBeforeNewWindow(object sender, NavigatingEventArgs e) 
        {
            // A link that would open a new window is run as a command instead. A malformed URL is
            // logged, and the window is cancelled in every case.
            try { Model.Execute(new Uri(e.Url)); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
            finally { e.Cancel = true; }
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// ShowMenu
        /// 
        /// <summary>
        /// 指定した項目に関連する画面を表示します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ShowMenu(ContentType type)
        {
            // ExecuteBegin publishes BrowseBegin so WebPresenter can mark itself as loading. This
            // step is skipped during a refresh.
            if (!Refresh) Model.ExecuteBegin();

            // GetUri picks the weather area URI for weather content and the type's own URI
            // otherwise. The result then goes through With(Settings) before loading.
            var uri = Model.GetUri(type).With(Settings);
            // Callers include the network, timer and settings events, so navigation is marshalled
            // through Sync.
            Sync(() => View.Start(uri));
            // The final URI, after conversion, is written to the debug log.
            this.LogDebug(string.Format("Menu\t{0}", uri));
        }

        #endregion
    }
}
