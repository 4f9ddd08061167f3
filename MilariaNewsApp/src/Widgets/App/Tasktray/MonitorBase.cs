using System;
using Milaria;
using Milaria.Log;
using Milaria.Net;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MonitorBase
    ///
    /// <summary>
    /// Represents the abstract class to control something monitors.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public abstract class MonitorBase
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// MonitorBase
        ///
        /// <summary>
        /// Initializes a new instance of the MonitorBase class with
        /// the specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        /* ------------------------------------------------------------------ */
        protected MonitorBase(SettingsFolder settings, IEventAggregator events)
        {
            // Both values are stored as given with no null check; derived monitors read Settings
            // in their constructors, so a null here fails there.
            Settings = settings;
            // May be null or of a type other than EventAggregator; derived handlers reach it
            // through GetEvents with null-conditional access, so publishing then does nothing.
            EventAggregator = events;
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the settings.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public SettingsFolder Settings { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// EventAggregator
        ///
        /// <summary>
        /// Gets the event aggregator to publish and subscribe to objects.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public IEventAggregator EventAggregator { get; }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Start
        ///
        /// <summary>
        /// Starts monitoring.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public virtual void Start() => Start(TimeSpan.Zero);

        /* ------------------------------------------------------------------ */
        ///
        /// Start
        ///
        /// <summary>
        /// Starts monitoring with the specified delay.
        /// </summary>
        ///
        /// <param name="delay">Delay time.</param>
        ///
        /* ------------------------------------------------------------------ */
        public abstract void Start(TimeSpan delay);

        /* ------------------------------------------------------------------ */
        ///
        /// Stop
        ///
        /// <summary>
        /// Stops monitoring.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public abstract void Stop();

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates the monitoring settings with the specified delay.
        /// </summary>
        ///
        /// <param name="delay">Delay time.</param>
        ///
        /* ------------------------------------------------------------------ */
        public abstract void Update(TimeSpan delay);

        #endregion
    }
}
