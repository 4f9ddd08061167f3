using Milaria.FileSystem;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Services.Widgets.Conversions;
using System;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebPresenter
    ///
    /// <summary>
    /// Provides functionality for viewing web page.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WebPresenter : PresenterBase<IWebControl, UriHistory, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the WebPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="view">View object.</param>
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        /// 
        /* ----------------------------------------------------------------- */
        public WebPresenter(IWebControl view, SettingsFolder settings, IAggregator events) :
            base(view, new UriHistory(5), settings, events)
        {
            Aggregator?.GetEvents()?.Browse.Subscribe(WhenBrowse);

            // A launch with command-line arguments skips the startup page and waits for the URL
            // the command gives.
            if (Environment.GetCommandLineArgs().Length > 1) return;
            var uri = ContentUri.GetStartupUri(settings.Value.ViewMode);
            // The startup page depends on the stored view mode.
            Sync(() => View.Start(uri.With(settings)));
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBrowse
        ///
        /// <summary>
        /// Invoked when new uri to be navigated is acquired.
        /// </summary>
        /// 
        /// <param name="uri">Uri object.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenBrowse(Uri uri)
        {
            try
            {
                // A null URI is ignored.
                if (uri == null) return;
                // Only the normal view mode records history and loads the page in this window;
                // other modes open a separate web view.
                if (Settings.Value.ViewMode == ViewMode.Normal)
                {
                    Model.Add(uri);
                    Sync(() => View.Start(uri));
                }
                else Views.ShowWebView(uri);

                this.LogDebug($"Browse\t{uri}");
            }
            catch (Exception err) { this.LogWarn(err); }
        }

        #endregion
    }
}
