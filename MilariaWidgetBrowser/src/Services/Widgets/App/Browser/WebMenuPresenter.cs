using Milaria.FileSystem;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Net.NetworkInformation;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebMenuPresenter
    ///
    /// <summary>
    /// Provides functionality for viewing web menu.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WebMenuPresenter : PresenterBase<IWebControl, WebMenuFacade, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebMenuPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the WebMenuPresenter class with the
        /// specified arguments.
        /// </summary>
        /// 
        /// <param name="view">View object.</param>
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public WebMenuPresenter(IWebControl view, SettingsFolder settings, IAggregator events) :
            base(view, new WebMenuFacade(settings, events), settings, events)
        {
            // Each time the network comes back, the current menu page is reloaded.
            Network.AvailabilityChanged += (s, e) => WhenNetworkChanged(e.IsAvailable);

            Aggregator?.GetEvents()?.Load.Subscribe(WhenLoad);
            Aggregator?.GetEvents()?.Refresh.Subscribe(WhenRefresh);
            Aggregator?.GetEvents()?.Help.Subscribe(WhenHelp);

            Settings.PropertyChanged += (s, e) => WhenSettingsChanged(e.PropertyName);
            // Reloading after the settings dialog applies picks up any change in area or content.
            Settings.Loaded += (s, e) => WhenRefresh();

            // A loading page is shown at once, before the load event gives the real menu.
            View.Start(Properties.Resources.Loading);
            Model.Refresh = WhenRefresh;
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// Invoked when the form is loaded.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLoad() => Sync(() =>
        {
            // Links that would open a new window are handled as commands instead, after the form
            // is loaded.
            View.BeforeNewWindow += WhenBeforeNewWindow;
            ShowMenu(Settings.Value.ContentType);
        });

        /* ----------------------------------------------------------------- */
        ///
        /// WhenHelp
        ///
        /// <summary>
        /// Invoked when the help is requested.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenHelp() => Settings.Value.ContentType = ContentType.Help;

        /* ----------------------------------------------------------------- */
        ///
        /// WhenRefresh
        ///
        /// <summary>
        /// Invoked when refreshing web contents.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenRefresh() => ShowMenu(Settings.Value.ContentType);

        /* ----------------------------------------------------------------- */
        ///
        /// WhenNetworkChanged
        ///
        /// <summary>
        /// Invoked when the network state is changed.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenNetworkChanged(bool available) { if (available) ShowMenu(Settings.Value.ContentType); }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSettingsChanged
        ///
        /// <summary>
        /// Invoked when some properties of Settings have been changed.
        /// </summary>
        /// 
        /// <param name="name">Property name.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenSettingsChanged(string name)
        {
            switch (name)
            {
                case nameof(Settings.Value.ContentType): ShowMenu(Settings.Value.ContentType); break;
                default: break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenBeforeNewWindow
        ///
        /// <summary>
        /// Invoked when the new window is about to be opened.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenBeforeNewWindow(object sender, NavigatingEventArgs e)
        {
            // The new window is always cancelled, even when the URL is invalid or the command
            // fails.
            try { Model.Execute(new Uri(e.Url)); }
            catch (Exception err) { this.LogWarn(err); }
            finally { e.Cancel = true; }
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// ShowMenu
        /// 
        /// <summary>
        /// Refresh views.
        /// </summary>
        /// 
        /// <param name="type">Menu type.</param>
        /*  ----------------------------------------------------------------- */
        private void ShowMenu(ContentType type)
        {
            // Settings values are added to every menu URL through With before it is shown.
            var uri  = Model.GetUri(type).With(Settings); 
            Sync(() => View.Start(uri));
            this.LogDebug($"Menu\t{uri}");
        }

        #endregion
    }
}
