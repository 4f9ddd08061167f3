namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Log;
using System;

/* ------------------------------------------------------------------------- */
///
/// NotifyFacade
///
/// <summary>
/// Provides the logic that runs the monitors, queues their notices and
/// executes a selected notice.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class NotifyFacade
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// NotifyFacade
    ///
    /// <summary>
    /// Initializes a new instance of the class with the specified objects.
    /// </summary>
    ///
    /// <param name="queue">Notification queue.</param>
    /// <param name="settings">Application settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public NotifyFacade(NotifyQueue queue, SettingsFolder settings, IAggregator events)
    {
        Queue      = queue;
        Settings   = settings;

        // Each load of the settings runs Update, so a change in any switch restarts or stops the
        // monitors.
        Settings.Loaded += (s, e) => Update();

        // Falls back to new remote settings when nothing is stored.
        RemoteSettings = settings.Load<RemoteSettings>() ?? new RemoteSettings();

        Aggregator = events;
        // GetEvents is used without a null check, so the aggregator must be an EventAggregator or
        // construction throws.
        Aggregator.GetEvents().Notify.Subscribe(x => Queue.Enqueue(x));

        // The monitors are built last because they read Settings and RemoteSettings in their
        // constructors.
        Updates = new UpdateMonitor(settings, RemoteSettings, events);
        News    = new NewsMonitor(settings, events);
        Clock   = new ClockMonitor(settings, events);
        Nowcast = new NowcastMonitor(settings, events);
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// Queue
    ///
    /// <summary>
    /// Gets the notification queue.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public NotifyQueue Queue { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Settings
    ///
    /// <summary>
    /// Gets the application settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public SettingsFolder Settings { get; }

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

    /* --------------------------------------------------------------------- */
    ///
    /// Aggregator
    ///
    /// <summary>
    /// Gets the event aggregator.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public IAggregator Aggregator { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Updates
    ///
    /// <summary>
    /// Gets the update monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public MonitorBase Updates { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// News
    ///
    /// <summary>
    /// Gets the news monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public MonitorBase News { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Clock
    ///
    /// <summary>
    /// Gets the clock monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public MonitorBase Clock { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Nowcast
    ///
    /// <summary>
    /// Gets the nowcast monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public MonitorBase Nowcast { get; }

    #endregion

    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Stop
    ///
    /// <summary>
    /// Stops the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public void Stop()
    {
        Updates.Stop();
        News.Stop();
        Clock.Stop();
        Nowcast.Stop();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Update
    ///
    /// <summary>
    /// Updates the settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public void Update()
    {
        // UpdateMonitor ignores the delay passed in and works out its own from the last check
        // time.
        Updates.Update(TimeSpan.Zero);

        // News starts 3 minutes after an update and the clock and nowcast after 30 seconds, so
        // notices do not all arrive at once.
        var newsDelay  = TimeSpan.FromMinutes(3);
        var othersDelay = TimeSpan.FromSeconds(30);

        News.Update(newsDelay);
        Clock.Update(othersDelay);
        Nowcast.Update(othersDelay);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Execute
    ///
    /// <summary>
    /// Executes logic for the notification item.
    /// </summary>
    ///
    /// <param name="item">Notification item.</param>
    /// <param name="from">Which component is selected.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Execute(NotifyItem item, NotifyComponents from)
    {
        var selected = from != NotifyComponents.None;

        try
        {
            // Only a click on a component with a Uri value raises a command; a null item skips
            // this and clears nothing in finally.
            if (selected && item?.Value is Uri uri) Aggregator.GetEvents().Execute.Publish(new Command(uri));
        }
        catch (Exception err) { this.LogWarn(err); }
        finally
        {
            // Closing a news notice without clicking it drops all other waiting news notices.
            if (item?.Priority == NotifyPriority.High && !selected)
            {
                Queue.Clear(item.Priority);
            }
        }
    }

    #endregion
}
