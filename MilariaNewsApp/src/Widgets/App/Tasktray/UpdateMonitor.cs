/*
 * Checks periodically for update messages and remote settings, and keeps a shared RemoteSettings
 * object and its saved copy current. Two inner monitors run on the same delay.
 * UpdateMessageMonitor may produce a Middle-priority notice, and RemoteSettingsMonitor copies the
 * fetched settings into RemoteSettings and starts an UpdateClient. Both handlers stamp LastChecked
 * and save, and Start() uses that time to work out how long to wait, so checks keep to the
 * interval across restarts. Unlike the other monitors, Update ignores both its argument and the
 * notification settings, and it always starts.
 */
using System;
using Milaria;
using Milaria.Forms;
using Milaria.Net.Http;
using Milaria.Services;
using Milaria.Tasks;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// UpdateMonitor
    ///
    /// <summary>
    /// Represents the object to control update and remote settings.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class UpdateMonitor : MonitorBase
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// UpdateMonitor
        ///
        /// <summary>
        /// Initializes a new instance of the UpdateMonitor class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="remote">Remote settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public UpdateMonitor(SettingsFolder settings, RemoteSettings remote, IEventAggregator events) : base(settings, events)
        {
            // This is the same RemoteSettings instance that NotifyFacade loaded and exposes, so
            // the handlers here change that shared object in place.
            RemoteSettings        = remote;
            RemoteSettingsMonitor = new RemoteSettingsMonitor { RetryInterval = TimeSpan.FromMinutes(5) };
            RemoteSettingsMonitor.Subscribe(WhenRemoteSettingsReceived);

            // The identifier string and version are fixed at construction, and both inner monitors
            // use a five-minute RetryInterval.
            UpdateMessageMonitor  = new UpdateMessageMonitor("cubelab/cubenews", Settings.Version);
            UpdateMessageMonitor.RetryInterval = TimeSpan.FromMinutes(5);
            UpdateMessageMonitor.Subscribe(WhenUpdateMessageReceived);
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// UpdateMessageMonitor
        ///
        /// <summary>
        /// Gets the update message monitor.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public UpdateMessageMonitor UpdateMessageMonitor { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// RemoteSettingsMonitor
        ///
        /// <summary>
        /// Gets the remote settings monitor.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RemoteSettingsMonitor RemoteSettingsMonitor { get; }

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
        public override void Start()
        {
            // The delay is the part of the interval not yet used since the last check. If Interval
            // were 24 hours and LastChecked 20 hours ago, the delay is 4 hours. If LastChecked
            // were 30 hours ago, the result is minus 6 hours, which is clamped to zero, so the
            // check runs at once.
            var timePast = DateTime.Now - RemoteSettings.LastChecked;
            var delay = UpdateMessageMonitor.Interval - timePast;
            Start(delay > TimeSpan.Zero ? delay : TimeSpan.Zero);
        }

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
            // Both monitors get the same delay, so the update message and the remote settings are
            // first fetched together.
            UpdateMessageMonitor.Start(delay);
            RemoteSettingsMonitor.Start(delay);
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
            // NotifyFacade.Stop reaches this; Update never does, because it always starts.
            UpdateMessageMonitor.Stop();
            RemoteSettingsMonitor.Stop();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates monitoring settings.
        /// </summary>
        ///
        /// <param name="dummy">Dummy value.</param>
        ///
        /* ------------------------------------------------------------------ */
        public override void Update(TimeSpan dummy) => Start();

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenUpdateMessageReceived
        ///
        /// <summary>
        /// Invokes when the update monitor received a new value.
        /// </summary>
        ///
        /// <param name="value">New value.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenUpdateMessageReceived(UpdateMessage value)
        {
            // LastChecked is set and saved before Notify is tested, so a message that asks for no
            // notice still resets the wait that Start() computes.
            RemoteSettings.LastChecked = DateTime.Now;
            Settings.Save(RemoteSettings);

            if (!value.Notify) return;

            // value.Uri becomes the item's Value. NotifyFacade.Execute publishes a Command only
            // when that Value is a Uri, so a null Uri makes the notice open nothing.
            EventAggregator?.GetEvents()?.Notify.Publish(new NotifyItem
            {
                Priority = NotifyPriority.Middle,
                Title = Properties.Resources.TitleDefault,
                Description = value.Text,
                Value = value.Uri,
                InitialDelay = TimeSpan.FromSeconds(5),
                DisplayTime = TimeSpan.FromSeconds(60),
            });
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenRemoteSettingsReceived
        ///
        /// <summary>
        /// Invokes when the remote settings monitor received a new value.
        /// </summary>
        ///
        /// <param name="value">New value.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenRemoteSettingsReceived(RemoteSettings value)
        {
            // Fields are copied into the existing object rather than replacing it, so every holder
            // of this instance sees the new values.
            RemoteSettings.LastChecked          = DateTime.Now;
            RemoteSettings.Version              = value.Version;
            RemoteSettings.TransmissionInterval = value.TransmissionInterval;
            RemoteSettings.UpdateInterval       = value.UpdateInterval;

            // Clearing before refilling leaves exactly the fetched entries, with nothing left over
            // from an earlier fetch; an empty fetched list leaves Downloads empty.
            RemoteSettings.Downloads.Clear();
            foreach (var e in value.Downloads) RemoteSettings.Downloads.Add(e);

            // Saving comes before the client is built, so the persisted copy matches what the
            // client is given.
            Settings.Save(RemoteSettings);

            var client = new UpdateClient(Settings, RemoteSettings);
            // The returned task is passed to Forget instead of being awaited, so the handler
            // returns while the client may still be running.
            client.RunAsync().Forget();
        }

        #endregion
    }
}
