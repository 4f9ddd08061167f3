/*
 * Watches the weather nowcast for the configured area and publishes an emergency notice that links
 * to that area's nowcast page. Results from the weather NowcastMonitor go into
 * NowcastReminder.Value, and the reminder invokes WhenNotify when a notice is due. Update
 * refreshes the area from the settings before starting or stopping both objects together. A
 * changed area therefore takes effect on the next settings load.
 */
namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Services.Weather;
using System;

/* ------------------------------------------------------------------------- */
///
/// NowcastMonitor
///
/// <summary>
/// Provides functionality to monitor the nowcast.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class NowcastMonitor : MonitorBase
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// NowcastMonitor
    ///
    /// <summary>
    /// Initializes a new instance of the class with the specified
    /// settings.
    /// </summary>
    ///
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public NowcastMonitor(SettingsFolder settings, IAggregator events) :
        base(settings, events)
    {
        Reminder = new NowcastReminder();
        Reminder.Subscribe(WhenNotify);

        // Area is null when no area is set. The link is read here and read again in Update. Skin
        // and UseDynamicUri are passed as fixed values, with RetryCount 3 and a one minute
        // RetryInterval.
        InnerMonitor = new Milaria.Services.Weather.NowcastMonitor()
        {
            Area          = Settings.Value.Weather.Area?.Link,
            RetryCount    = 3,
            RetryInterval = TimeSpan.FromMinutes(1),
            Skin          = "sketch",
            UseDynamicUri = false,
            Version       = Settings.Version,
        };

        // The callback ignores the Uri and keeps only the result, which the reminder then judges.
        InnerMonitor.Subscribe((u, x) => Reminder.Value = x);
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// InnerMonitor
    ///
    /// <summary>
    /// Gets the nowcast monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public Milaria.Services.Weather.NowcastMonitor InnerMonitor { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Reminder
    ///
    /// <summary>
    /// Gets the reminder object.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public NowcastReminder Reminder { get; }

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
        // As in the clock monitor, the poll starts after the delay and the reminder is enabled
        // immediately.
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
        // Reverses Start by stopping the poll and disabling the reminder.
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
        // The area is copied before the switches are checked. A stopped monitor therefore still
        // holds the current area for a later Start.
        InnerMonitor.Area = Settings.Value.Weather.Area?.Link;

        var settings = Settings.Value;
        // The global switch and the weather switch must both be true. NotifyFacade passes 30
        // seconds here.
        if (settings.Notification && settings.Weather.Notification) Start(delay);
        else Stop();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenNotify
    ///
    /// <summary>
    /// Invokes when the nowcast needs to be notified.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenNotify()
    {
        // Without an area there is no page to link, so no notice is published even though the
        // reminder fired.
        if (InnerMonitor.Area == null) return;

        // The page address is built from the area's Code. The message puts the prefecture and city
        // on a second line below the resource text.
        var uri     = new Uri($"https://www.tenki-yoho.com/rain/nowcast/{InnerMonitor.Area.Code}.html");
        var message = $"{Properties.Resources.MessageNowcast}\n{InnerMonitor.Area.Prefecture}/{InnerMonitor.Area.City}";

        // Clicking the notice makes NotifyFacade publish an Execute command with this https Uri.
        // MainFacade then either shows the reader or opens the page in the browser, depending on
        // ViewMode.
        var item = new NotifyItem
        {
            Title        = Properties.Resources.TitleWeather,
            Description  = message,
            Value        = uri,
            Priority     = NotifyPriority.Emergency,
            InitialDelay = TimeSpan.FromSeconds(10),
            DisplayTime  = TimeSpan.FromSeconds(60),
        };

        // Nothing is published when the aggregator is not an EventAggregator.
        Aggregator.GetEvents()?.Notify.Publish(item);
    }

    #endregion
}
