/*
 * Watches weather nowcast data for the configured area and raises a notice when its timer fires.
 * An inner Weather.NowcastMonitor fetches values, and each one replaces the NowcastNotifyTimer's
 * Value. When the timer fires, WhenNotify either hands the raw value to the NotifyNowcast event,
 * which NotifyPresenter shows in its own window, or queues a fixed Middle-priority item, depending
 * on a weather setting. Start and Stop switch both objects together, and Update re-reads the area
 * before choosing between them.
 */
using System;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Weather;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NowcastMonitor
    ///
    /// <summary>
    /// Provides functionality to monitor nowcast for Tasktray.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NowcastMonitor : MonitorBase
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// NowcastMonitor
        ///
        /// <summary>
        /// Initializes a new instance of the NowcastMonitor class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NowcastMonitor(SettingsFolder settings, IEventAggregator events) : base(settings, events)
        {
            // The timer is built and subscribed first because the monitor's subscription below
            // writes into NotifyTimer.Value.
            NotifyTimer = new NowcastNotifyTimer();
            NotifyTimer.Subscribe(WhenNotify);

            // The type name is qualified because inside this namespace the bare name
            // NowcastMonitor resolves to this class. Area is null when no area is set in the
            // settings.
            InnerMonitor = new Weather.NowcastMonitor
            {
                Area          = Settings.Value.Weather.Area?.Link,
                RetryCount    = 3,
                RetryInterval = TimeSpan.FromMinutes(1),
                Skin          = "sketch",
                UseDynamicUri = false,
                Version       = Settings.Version,
            };

            // Each fetched value becomes the timer's Value, and WhenNotify reads it back when the
            // timer fires.
            InnerMonitor.Subscribe(x => NotifyTimer.Value = x);
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// InnerMonitor
        ///
        /// <summary>
        /// Gets the internal monitor object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Weather.NowcastMonitor InnerMonitor { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyTimer
        ///
        /// <summary>
        /// Gets the notification timer object to detect nowcast issue.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public NowcastNotifyTimer NotifyTimer { get; }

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
            // Only the inner monitor waits for the delay, which is 30 seconds when called through
            // NotifyFacade.Update; the timer is enabled at once.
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
            // The area is refreshed on every Update, even when monitoring is about to stop, so a
            // changed area takes effect the next time settings are applied.
            InnerMonitor.Area = Settings.Value.Weather.Area?.Link;
            // Monitoring runs only when notifications are on globally and for weather and the view
            // mode is not App. Any other combination stops both parts.
            if (Settings.Value.Notification &&
                Settings.Value.ViewMode != ViewMode.App &&
                Settings.Value.Weather.Notification)
                Start(delay);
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
        private void WhenNotify()
        {
            var value  = NotifyTimer.Value;
            var events = EventAggregator?.GetEvents();

            // NowcastNotification picks the route. When it is on, the raw value goes to
            // NotifyNowcast and bypasses the queue and its one-at-a-time rule. When it is off, a
            // generic item carrying only a fixed link is queued and the value is not used.
            if (Settings.Value.Weather.NowcastNotification)
            {
                events?.NotifyNowcast.Publish(value);
            }
            else
            {
                // With Middle priority, NotifyFacade.Execute leaves the other queued items in
                // place when this one is handled, because it clears the queue only for Low items.
                events?.Notify.Publish(new NotifyItem
                {
                    Priority = NotifyPriority.Middle,
                    Title = Properties.Resources.TitleWeather,
                    Description = Properties.Resources.MessageNowcast,
                    Value = new Uri("http://www.tenki-yoho.com/rain/"),
                    InitialDelay = TimeSpan.FromSeconds(5),
                    DisplayTime = TimeSpan.FromSeconds(60),
                });
            }
        }

        #endregion
    }
}
