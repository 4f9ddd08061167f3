/*
 * Checks for update messages and remote settings, spacing the checks from the last recorded check
 * time. Start() computes one delay from RemoteSettings.LastChecked and gives it to both inner
 * monitors. Each result stamps LastChecked and saves it. The RemoteSettings object is the one
 * NotifyFacade loaded, and it is updated in place. Update messages flagged for notice become
 * emergency notices, and received remote settings also launch an UpdateClient run.
 */
namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Services.Updates;
using Milaria.Tasks;
using System;

/* ------------------------------------------------------------------------- */
///
/// UpdateMonitor
///
/// <summary>
/// Provides functionality to monitor the update message.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class UpdateMonitor : MonitorBase
{
    #region Constructor

    /* --------------------------------------------------------------------- */
    ///
    /// UpdateMonitor
    ///
    /// <summary>
    /// Initializes a new instance of the class with the specified
    /// settings.
    /// </summary>
    ///
    /// <param name="remote">Remote settings.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public UpdateMonitor(SettingsFolder settings, RemoteSettings remote, IAggregator events) :
        base(settings, events)
    {
        // Stores the reference NotifyFacade passes in. Changes made in the handlers are therefore
        // also seen through NotifyFacade.RemoteSettings.
        RemoteSettings = remote;

        RemoteSettingsMonitor = new RemoteSettingsMonitor();
        // Both inner monitors use a five minute RetryInterval.
        RemoteSettingsMonitor.RetryInterval = TimeSpan.FromMinutes(5);
        RemoteSettingsMonitor.Subscribe(WhenRemoteSettingsReceived);

        // Built with a fixed identifier and the running version from the settings.
        UpdateMessageMonitor = new UpdateMessageMonitor("torsatro/cubenews", Settings.Version);
        UpdateMessageMonitor.RetryInterval = TimeSpan.FromMinutes(5);
        UpdateMessageMonitor.Subscribe(WhenUpdateMessageReceived);
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// UpdateMessageMonitor
    ///
    /// <summary>
    /// Gets the update message monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public UpdateMessageMonitor UpdateMessageMonitor { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingsMonitor
    ///
    /// <summary>
    /// Gets the remote settings monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RemoteSettingsMonitor RemoteSettingsMonitor { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettings
    ///
    /// <summary>
    /// Gets the remote settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RemoteSettings RemoteSettings { get; }

    #endregion

    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Start
    ///
    /// <summary>
    /// Starts the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public override void Start()
    {
        var span  = DateTime.Now - RemoteSettings.LastChecked;
        // The remaining wait is Interval minus the time since the last check. Example: with a 24
        // hour Interval and a check 6 hours ago, the delay is 18 hours. With a check 30 hours ago
        // it is -6 hours, which is clamped to zero, so the check runs at once.
        var delay = UpdateMessageMonitor.Interval - span;
        Start(delay > TimeSpan.Zero ? delay : TimeSpan.Zero);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Start
    ///
    /// <summary>
    /// Starts the monitoring.
    /// </summary>
    ///
    /// <param name="delay">Delay time.</param>
    ///
    /* --------------------------------------------------------------------- */
    public override void Start(TimeSpan delay)
    {
        // Both monitors get the same delay, so the update message and the remote settings are
        // fetched around the same time.
        UpdateMessageMonitor.Start(delay);
        RemoteSettingsMonitor.Start(delay);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Stop
    ///
    /// <summary>
    /// Stops the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public override void Stop()
    {
        // Reverses Start(TimeSpan) for both monitors.
        UpdateMessageMonitor.Stop();
        RemoteSettingsMonitor.Stop();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Update
    ///
    /// <summary>
    /// Updates the settings.
    /// </summary>
    ///
    /// <param name="dummy">Dummy parameter.</param>
    ///
    /* --------------------------------------------------------------------- */
    public override void Update(TimeSpan dummy) => Start();

    #endregion

    #region Events

    /* --------------------------------------------------------------------- */
    ///
    /// WhenUpdateMessageReceived
    ///
    /// <summary>
    /// Invokes when the update message is received.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenUpdateMessageReceived(Uri uri, UpdateMessage value)
    {
        // LastChecked is stamped and saved before the Notify test. Every received message
        // therefore pushes the next computed delay back, whether or not it is shown.
        RemoteSettings.LastChecked = DateTime.Now;
        Settings.Save(RemoteSettings);

        // Messages that are not flagged for notice end here.
        if (!value.Notify) return;

        // The message's own Uri becomes the click target, which NotifyFacade turns into an Execute
        // command.
        var item = new NotifyItem
        {
            Title        = Properties.Resources.TitleDefault,
            Description  = value.Text,
            Value        = value.Uri,
            Priority     = NotifyPriority.Emergency,
            InitialDelay = TimeSpan.FromSeconds(10),
            DisplayTime  = TimeSpan.FromSeconds(60),
        };

        // Nothing is published when the aggregator is not an EventAggregator.
        Aggregator.GetEvents()?.Notify.Publish(item);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenRemoteSettingsReceived
    ///
    /// <summary>
    /// Invokes when the remote settings are received.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenRemoteSettingsReceived(Uri uri, RemoteSettings value)
    {
        // The received values are copied field by field into the existing object rather than
        // replacing it, because the property is read-only and shared with NotifyFacade.
        RemoteSettings.LastChecked         = DateTime.Now;
        RemoteSettings.Version             = value.Version;
        RemoteSettings.TransmissionInterval = value.TransmissionInterval;
        RemoteSettings.UpdateInterval      = value.UpdateInterval;

        // Clearing first makes the download list match the received one, with nothing left from an
        // earlier fetch. An empty received list leaves it empty.
        RemoteSettings.Downloads.Clear();
        foreach (var e in value.Downloads) RemoteSettings.Downloads.Add(e);

        // Saved before the client runs, so the stored copy already holds the new values.
        Settings.Save(RemoteSettings);
        // RunAsync is not awaited. The handler returns while the UpdateClient works with the same
        // Settings and RemoteSettings objects.
        new UpdateClient(Settings, RemoteSettings).RunAsync().Forget();
    }

    #endregion
}
