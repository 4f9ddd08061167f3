using System;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// EventAggregator
    ///
    /// <summary>
    /// Represents the event aggregator.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class EventAggregator : IAggregator
    {
        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// Gets the event to load something.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Load { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Activated
        ///
        /// <summary>
        /// Gets the event that occurs when the instance has been activated.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Activated { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Deactivate
        ///
        /// <summary>
        /// Gets the event that occurs when the instance has been
        /// deactivated.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Deactivate { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// ViewMode
        ///
        /// <summary>
        /// Gets the event that occurs when the view mode has been
        /// changed.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent ViewMode { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Logo
        ///
        /// <summary>
        /// Gets the event about the logo image.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Logo { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Help
        ///
        /// <summary>
        /// Gets the event about help
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Help { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the event about setting information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Settings { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// Gets the event about refreshing.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent Refresh { get; } = new RelayEvent();

        /* ----------------------------------------------------------------- */
        ///
        /// Browse
        ///
        /// <summary>
        /// Gets the event about browsing the specified URI.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RelayEvent<Uri> Browse { get; } = new RelayEvent<Uri>();

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// EventAggregatorConverter
    ///
    /// <summary>
    /// Converts the IAggregator interface into the EventAggregator class.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class EventAggregatorConverter
    {
        /* ----------------------------------------------------------------- */
        ///
        /// GetEvents
        ///
        /// <summary>
        /// Converts the specified object into the EventAggregator object.
        /// </summary>
        ///
        /// <param name="e">Event object.</param>
        ///
        /* ----------------------------------------------------------------- */
        public static EventAggregator GetEvents(this IAggregator e) => e as EventAggregator;
    }
}
