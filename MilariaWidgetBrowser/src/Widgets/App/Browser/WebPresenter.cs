/* ------------------------------------------------------------------------- */
///
/// WebPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using Milaria.Widgets.Conversions;
using Milaria.Forms;
using Milaria.Log;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebPresenter
    ///
    /// <summary>
    /// Web ビュー用のプレゼンタークラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WebPresenter : PresenterBase<IWebView, UriHistory, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebPresenter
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
        public WebPresenter(IWebView view,
            SettingsFolder settings, IEventAggregator events) :
            base(view, new UriHistory(5), settings, events)
        {
            #region Model settings

            // This presenter drives the main web view and keeps the URI history. WebMenuPresenter
            // drives the menu's own web view.
            EventAggregator.GetEvents()?.Browse.Subscribe(WhenBrowse);
            EventAggregator.GetEvents()?.BrowseBegin.Subscribe(WhenBrowseBegin);
            EventAggregator.GetEvents()?.BrowseEnd.Subscribe(WhenBrowseEnd);

            #endregion

            #region View settings

            // Links that would open a new window here are cancelled and republished as Browse
            // events.
            View.UserAgent = Settings.UserAgent;
            View.BeforeNewWindow += WhenBeforeNewWindow;

            #endregion
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Loading
        ///
        /// <summary>
        /// コンテンツをブラウザ内で読み込んでいる最中かどうかを示す値を
        /// 取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Loading { get; private set; }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBrowse
        ///
        /// <summary>
        /// URL を開く時に呼ばれるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenBrowse(Uri uri)
        {
            try
            {
                // Null URIs are ignored without clearing Loading.
                if (uri == null) return;
                // An explicit browse clears Loading, so a pending BrowseEnd will not replace this
                // page.
                Loading = false;

                // The converted URI is what gets shown, while history stores the raw uri used for
                // later comparisons.
                var cvt = uri.With(Settings);

                // In default mode, the page opens inside the widget and is recorded in history. In
                // any other mode, it goes to the external browser through the factory, which opens
                // only absolute http and https URIs.
                if (Settings.Value.ViewMode == ViewMode.Default)
                {
                    Model.Add(uri);
                    Sync(() => View.Start(cvt));
                }
                else
                {
                    Views.ShowWebBrowser(cvt);
                }

                // The converted URI is written to the debug log.
                this.LogDebug(string.Format("Browse\t{0}", cvt));
            }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBrowseBegin
        ///
        /// <summary>
        /// 読み込みを開始する時に呼ばれるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenBrowseBegin(Uri uri)
        {
            // Loading is tracked only in default mode. Other modes ignore headline begin and end.
            if (Settings.Value.ViewMode != ViewMode.Default) return;
            // Loading is set even when no loading page is shown, so the matching BrowseEnd still
            // gets a chance to navigate.
            Loading = true;

            // NextUri returns the headline URI, or the home URI when there is none and the history
            // is empty.
            var next = NextUri(uri);
            // If the next URI equals the latest history entry, the current page stays. Otherwise
            // the loading page is shown until BrowseEnd.
            if (next == null || next == Model.Last()) return;
            Sync(() => View.Start(Properties.Resources.Loading));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBrowseEnd
        ///
        /// <summary>
        /// 読み込みが終了した時に呼ばれるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenBrowseEnd(Uri uri)
        {
            try
            {
                // The end is handled only after a begin that no explicit browse has since
                // cancelled.
                if (!Loading) return;
                if (Settings.Value.ViewMode != ViewMode.Default) return;
                // Loading is cleared before navigating, so a repeated BrowseEnd does nothing.
                Loading = false;

                var next = NextUri(uri);
                if (next == null || next == Model.Last()) return;
                // Adding next to history means a later begin with the same URI keeps the page
                // instead of showing the loading screen.
                Model.Add(next);

                var cvt = next.With(Settings);
                Sync(() => View.Start(cvt));
                this.LogDebug(string.Format("Browse2\t{0}", cvt));
            }
            catch (Exception err) { this.LogWarn(err.ToString()); }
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
        private void WhenBeforeNewWindow(object s, NavigatingEventArgs e)
        {
            // Republishing as Browse sends new-window links through WhenBrowse, which applies the
            // view mode and the history. Cancellation happens even when the URL is malformed.
            try { EventAggregator.GetEvents()?.Browse.Publish(new Uri(e.Url)); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
            finally { e.Cancel = true; }
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// NextUri
        /// 
        /// <summary>
        /// 指定された URI を元に、次に開くべき URI を呼び出します。
        /// </summary>
        /// 
        /// <param name="src">元となる Uri</param>
        /// 
        /// <return>次に開くべき Uri</return>
        /// 
        /* ----------------------------------------------------------------- */
        private Uri NextUri(Uri src)
        {
            // For example, a null source with empty history gives the home URI. A null source with
            // three entries gives null, and both callers then return.
            if (src != null) return src;
            return Model.Count <= 0 ? ContentUri.GetHomeUri() : null;
        }

        #endregion
    }
}
