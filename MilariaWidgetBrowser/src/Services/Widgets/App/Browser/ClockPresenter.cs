using Milaria.FileSystem;
using Milaria.Log;
using Milaria.Services.Clock.Forms;
using Milaria.Services.Widgets.Conversions;
using Milaria.Tasks;
using Milaria.Forms;
using System;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockPresenter
    ///
    /// <summary>
    /// Provides functionality for clock features.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ClockPresenter : PresenterBase<IClockControl, ClockFacade, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ClockPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the ClockPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="view">View object.</param>
        /// <param name="settings">Settings information.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public ClockPresenter(IClockControl view,
            SettingsFolder settings,
            IAggregator  events
        ) : base(
            view,
            new ClockFacade(settings, events),
            settings,
            events
        ) {
            // The monitor is started or stopped on load, not in the constructor, so the clock
            // state follows the settings read at that point.
            Aggregator?.GetEvents()?.Load.Subscribe(() => Model.Update());

            Settings.PropertyChanged += (s, e) => WhenChanged(e.PropertyName);
            // Sync waits for the external tool, so it is run in the background and its task is not
            // awaited.
            View.Sync += (s, e) => Async(() => Model.Sync()).Forget();
            Model.Monitor.Subscribe(WhenReceived);
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenChanged
        ///
        /// <summary>
        /// Invoked when some properties have been changed.
        /// </summary>
        /// 
        /// <param name="name">Property name.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenChanged(string name)
        {
            switch (name)
            {
                // A change in content type may show or hide the clock, which starts or stops the
                // monitor.
                case nameof(Settings.Value.ContentType): Model.Update(); break;
                case nameof(Settings.Value.Clock): Model.Monitor.Server = Settings.Value.Clock.Server; break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenReceived
        ///
        /// <summary>
        /// Invoked when new time offset is received.
        /// </summary>
        /// 
        /// <param name="offset">Offset time.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(TimeSpan offset)
        {
            try
            {
                // Offsets arrive from the monitor's thread, so the view is updated through Sync on
                // the UI thread.
                Sync(() => View.Offset = offset);
            }
            catch(Exception err) { this.LogWarn(err); }
        }

        #endregion
    }
}
