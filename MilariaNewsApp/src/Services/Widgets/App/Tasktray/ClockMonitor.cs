/*
 * Watches the gap between the local clock and a time server and turns it into an emergency notice.
 * Each NtpMonitor result is copied into the Reminder, and the Reminder invokes WhenNotify when it
 * decides a notice is due. WhenNotify builds a NotifyItem and publishes it on the aggregator's
 * Notify event, where NotifyFacade queues it. Start and Stop switch both objects together, and
 * Update chooses between them from the settings each time NotifyFacade reloads them.
 */
namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Net.Ntp;
using Milaria.Services.Clock;
using Milaria.Services.Clock.Forms;
using System;

/* ------------------------------------------------------------------------- */
///
/// ClockMonitor
///
/// <summary>
/// Provides functionality to monitor the clock.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class ClockMonitor : MonitorBase
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// ClockMonitor
    ///
    /// <summary>
    /// Initializes a new instance of the ClockMonitor class with the
    /// specified settings.
    /// </summary>
    ///
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public ClockMonitor(SettingsFolder settings, IAggregator events) :
        base(settings, events)
    {
        Reminder = new Reminder();
        Reminder.Subscribe(WhenNotify);
        // Threshold is given in milliseconds in the settings, so a setting of 500 gives a
        // half-second span. It is read only here, so a changed value applies only to a new
        // ClockMonitor.
        Reminder.Threshold = TimeSpan.FromMilliseconds(Settings.Value.Clock.Threshold);

        // Server and Version are also read once, here. RetryInterval is fixed at one minute.
        InnerMonitor = new NtpMonitor()
        {
            RetryInterval = TimeSpan.FromMinutes(1),
            Server = Settings.Value.Clock.Server,
            Version = Settings.Version
        };

        // Each result replaces Reminder.Value, which WhenNotify later reads for the message text.
        InnerMonitor.Subscribe(e => Reminder.Value = e);
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// InnerMonitor
    ///
    /// <summary>
    /// Gets the NTP monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public NtpMonitor InnerMonitor { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Reminder
    ///
    /// <summary>
    /// Gets the reminder object.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public Reminder Reminder { get; }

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
    /// <param name="delay">Delay time.</param>
    ///
    /* --------------------------------------------------------------------- */
    public override void Start(TimeSpan delay)
    {
        // The NTP poll starts after the given delay, which NotifyFacade sets to 30 seconds. The
        // Reminder is enabled at once.
        InnerMonitor.Start(delay);
        Reminder.Enabled = true;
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
        // Reverses Start by stopping the poll and disabling the Reminder.
        InnerMonitor.Stop();
        Reminder.Enabled = false;
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Update
    ///
    /// <summary>
    /// Updates the settings.
    /// </summary>
    ///
    /// <param name="delay">Delay time.</param>
    ///
    /* --------------------------------------------------------------------- */
    public override void Update(TimeSpan delay)
    {
        // The global Notification switch and the clock's own switch must both be true. If either
        // is false the monitor is stopped, so calling Update again on every settings load is
        // harmless.
        var settings = Settings.Value;
        if (settings.Notification && settings.Clock.Notification) Start(delay);
        else Stop();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenNotify
    ///
    /// <summary>
    /// Invokes when the clock gap needs to be notified.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenNotify()
    {
        // GetEvents casts with as, so an aggregator that is not an EventAggregator gives null. A
        // null Aggregator also gives null, and either way no notice is published.
        var events = Aggregator?.GetEvents();
        if (events == null) return;

        var item = new NotifyItem
        {
            Title        = Properties.Resources.TitleClock,
            Description  = Reminder.Value.ToMessage(),
            Value        = new Uri($"cmd://{CommandType.Show}/clock"),
            Priority     = NotifyPriority.Emergency,
            InitialDelay = TimeSpan.FromSeconds(10),
            DisplayTime  = TimeSpan.FromSeconds(60),
        };

        // Publishing only hands the item to the Notify subscribers. NotifyFacade enqueues it and
        // NotifyPresenter shows it later.
        events.Notify.Publish(item);
    }

    #endregion
}
