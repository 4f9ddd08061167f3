using Milaria.FileSystem;
using Milaria.Services.Widgets.Conversions;
using System;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebMenuFacade
    ///
    /// <summary>
    /// Provides functionality for viewing web menu.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WebMenuFacade
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebMenuFacade
        ///
        /// <summary>
        /// Initializes a new instance of the WebMenuFacade class with the
        /// specified settings.
        /// </summary>
        ///
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public WebMenuFacade(SettingsFolder settings, IAggregator events)
        {
            Settings   = settings;
            Aggregator = events;

            var period = TimeSpan.FromHours(1.0);
            // The timer fires once an hour and calls Refresh, which the presenter sets to reload
            // the current menu.
            RefreshTimer = new WakeableTimer() { Interval = period };
            RefreshTimer.Subscribe(() => Refresh?.Invoke());

            // Refreshing runs only while the window is inactive, so the page never reloads under
            // the user; the timer restarts at the full period on each deactivation.
            Aggregator?.GetEvents()?.Activated.Subscribe(() => RefreshTimer.Stop());
            Aggregator?.GetEvents()?.Deactivate.Subscribe(() => RefreshTimer.Start(period));
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the settings information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Aggregator
        ///
        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IAggregator Aggregator { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// RefreshTimer
        ///  
        /// <summary>
        /// Gets the timer to refresh contents.
        /// </summary>    
        ///
        /* ----------------------------------------------------------------- */
        private WakeableTimer RefreshTimer { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// Represents delegate function to refresh web contents.
        /// </summary> 
        ///
        /* ----------------------------------------------------------------- */
        public Action Refresh { get; set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        /// 
        /// <summary>
        /// Executes the specified operation.
        /// </summary>
        /// 
        /// <param name="uri">Operation information.</param>
        /// 
        /* ----------------------------------------------------------------- */
        public void Execute(Uri uri) =>
            new Command(uri).Execute(Settings, Aggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// GetUri
        /// 
        /// <summary>
        /// Returns the Uri based on the content type in the settings.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Uri GetUri() => GetUri(Settings.Value.ContentType);

        /* ----------------------------------------------------------------- */
        ///
        /// GetUri
        /// 
        /// <summary>
        /// Returns the Uri based on the specified content.
        /// </summary>
        /// 
        /// <param name="type">Content type.</param>
        ///
        /* ----------------------------------------------------------------- */
        public Uri GetUri(ContentType type)
        {
            // Weather pages depend on the chosen area, not only on the content type.
            if (type.HasContent(ContentType.Weather)) return Settings.Value.Weather.Area.ToUri();
            return type.ToUri();
        }

        #endregion
    }
}
