/*
 * Watches clock synchronization for the tasktray and turns it into a pop-up notification. The
 * constructor connects an inner Monitor, which checks against the configured server, to a
 * NotifyTimer: every value the monitor reports becomes the timer's Value, and when the timer
 * fires, WhenNotify publishes a Middle-priority NotifyItem whose text comes from that value and
 * whose link is a cmd URI that shows the clock. Start and Stop switch both objects together.
 * Update chooses between them from the settings each time NotifyFacade re-applies settings, and it
 * passes a 30-second delay.
 */
using System;
using Milaria;
using Milaria.Clock;
using Milaria.Clock.Forms;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net.Ntp;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// ClockMonitor
    ///
    /// <summary>
    /// Provides functionality to monitor time events for Tasktray.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class ClockMonitor : MonitorBase
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// ClockMonitor
        ///
        /// <summary>
        /// Initializes a new instance of the ClockMonitor class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public ClockMonitor(SettingsFolder settings, IEventAggregator events)
            : base(settings, events)
        {
            // The timer is built and subscribed first because the monitor's subscription below
            // writes straight into NotifyTimer.Value.
            NotifyTimer = new NotifyTimer();
            NotifyTimer.Subscribe(WhenNotify);
            // Threshold is stored in the settings as milliseconds, so a setting of 3000 gives a
            // 3-second TimeSpan. It is read only here, and Update does not refresh it.
            NotifyTimer.Threshold = TimeSpan.FromMilliseconds(Settings.Value.Clock.Threshold);

            // Server and Version are copied from the settings once, at construction, and Update
            // does not change them.
            InnerMonitor = new Monitor
            {
                RetryInterval = TimeSpan.FromMinutes(1),
                Server        = Settings.Value.Clock.Server,
                Version       = Settings.Version,
            };

            // Each result from the monitor replaces the timer's Value. WhenNotify reads that same
            // Value back when the timer fires.
            InnerMonitor.Subscribe(e => { NotifyTimer.Value = e; });
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// InnerMonitor
        ///
        /// <summary>
        /// Gets the original monitor object to detect server
        /// synchronization.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Monitor InnerMonitor { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyTimer
        ///
        /// <summary>
        /// Gets the notification timer object to detect clock event.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public NotifyTimer NotifyTimer { get; }

        #endregion

        #region Methods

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
        public override void Start(TimeSpan delay)
        {
            // The delay applies only to the inner monitor; the timer is enabled at once.
            InnerMonitor.Start(delay);
            NotifyTimer.IsEnabled = true;
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Stop
        ///
        /// <summary>
        /// Stops monitoring.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public override void Stop()
        {
            // Both parts are turned off together, so no check runs and the timer cannot fire while
            // clock notifications are disabled.
            InnerMonitor.Stop();
            NotifyTimer.IsEnabled = false;
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates monitoring settings.
        /// </summary>
        ///
        /// <param name="delay">Delay time.</param>
        ///
        /* ------------------------------------------------------------------ */
        public override void Update(TimeSpan delay)
        {
            // Monitoring runs only when notifications are on globally, the view mode is anything
            // but App, and clock notifications are on. If any one of these fails, both parts are
            // stopped.
            if (Settings.Value.Notification &&
                Settings.Value.ViewMode != ViewMode.App &&
                Settings.Value.Clock.Notification) Start(delay);
            else Stop();
        }

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNotify
        ///
        /// <summary>
        /// Invokes when NotifyTimer raises Notify event.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNotify() => EventAggregator?.GetEvents()?.Notify.Publish(new NotifyItem
        {
            Priority = NotifyPriority.Middle,
            Title = Properties.Resources.TitleClock,
            Description = NotifyTimer.Value.ToMessage(),
            Value = new Uri($"cmd://{CommandType.Show}/clock"),
            InitialDelay = TimeSpan.FromSeconds(10),
            DisplayTime = TimeSpan.FromSeconds(60)
        });

        #endregion
    }
}
