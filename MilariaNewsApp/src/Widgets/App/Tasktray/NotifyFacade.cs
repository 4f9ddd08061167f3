using System;
using System.Collections.Generic;
using System.Linq;
using Milaria;
using Milaria.Forms;
using Milaria.Log;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NotifyFacade
    ///
    /// <summary>
    /// Represents the facade object for the notification event.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NotifyFacade
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyFacade
        ///
        /// <summary>
        /// Initializes a new instance of the NotifyFacace class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="queue">Notification queue.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NotifyFacade(NotifyQueue queue, SettingsFolder settings, IEventAggregator events)
        {
            Queue = queue;

            Settings = settings;
            // Every settings load restarts or stops the monitors with the new values.
            Settings.Loaded += (s, e) => Update();

            // With no saved remote settings a fresh instance is used, so LastChecked starts at its
            // default and the first check is due at once.
            RemoteSettings = settings.Load<RemoteSettings>() ?? new RemoteSettings();

            EventAggregator = events;
            // GetEvents is dereferenced without a null check, so a foreign aggregator type throws
            // here.
            EventAggregator.GetEvents().Notify.Subscribe(x => { Queue.Enqueue(x); });

            // The update monitor gets the same RemoteSettings instance this facade exposes.
            Updates = new UpdateMonitor(settings, RemoteSettings, events);
            News    = new NewsMonitor(settings, events);
            Clock   = new ClockMonitor(settings, events);
            Nowcast = new NowcastMonitor(settings, events);
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Queue
        ///
        /// <summary>
        /// Gets the notification queue object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public NotifyQueue Queue { get; }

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
        /// RemoteSettings
        ///
        /// <summary>
        /// Gets the remote settings.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RemoteSettings RemoteSettings { get; }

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

        /* ------------------------------------------------------------------ */
        ///
        /// Updates
        ///
        /// <summary>
        /// Gets the monitor object to control the version of the anyone
        /// application.
        /// </summary>
        /// 
        /* ------------------------------------------------------------------ */
        public MonitorBase Updates { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// News
        ///
        /// <summary>
        /// Gets the news monitor object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public MonitorBase News { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// Clock
        ///
        /// <summary>
        /// Gets the clock monitor object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public MonitorBase Clock { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// Nowcast
        ///
        /// <summary>
        /// Gets the weather monitor object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public MonitorBase Nowcast { get; }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Stop
        ///
        /// <summary>
        /// Stops all monitors.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public void Stop()
        {
            Updates.Stop();
            News.Stop();
            Clock.Stop();
            Nowcast.Stop();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates all monitor settings.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public void Update()
        {
            // Update monitor ignores the delay and computes its own from LastChecked.
            Updates.Update(TimeSpan.Zero);

            // News waits three minutes, clock and weather 30 seconds, spreading work after
            // startup.
            var newsDelay   = TimeSpan.FromMinutes(3);
            var othersDelay = TimeSpan.FromSeconds(30);

            News.Update(newsDelay);
            Clock.Update(othersDelay);
            Nowcast.Update(othersDelay);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Execute
        ///
        /// <summary>
        /// Executes the specified behavior.
        /// </summary>
        ///
        /// <param name="item">Notification item.</param>
        /// <param name="from">Caller information.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Execute(NotifyItem item, NotifyComponents from)
        {
            try
            {
                // None means the notice closed without a click, so no command runs.
                if (from != NotifyComponents.None)
                {
                    if (item?.Value is Uri uri)
                    {
                        EventAggregator.GetEvents().Execute.Publish(new Command(uri));
                    }
                }
            }
            catch (Exception e) { this.LogWarn(e.ToString()); }
            finally
            {
                // Runs even after a failure; a null item has no priority and clears nothing.
                var priority = item?.Priority;
                // Dismissing or clicking one low-priority notice drops all queued low-priority
                // ones, so a burst of headlines does not play out one by one.
                if (priority == NotifyPriority.Low) Queue.Clear(priority.Value);
            }
        }

        #endregion
    }
}
