/*
 * Polls news articles and publishes a High priority notice for each article that was not in the
 * previous batch. ArticleMonitor delivers each batch to WhenReceived. WhenReceived compares the
 * batch with the list kept in _previous and then replaces that list. Start and Stop only forward
 * to the ArticleMonitor, and Update picks one of them from the notification settings.
 */
namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria.Services.News;
using System;
using System.Collections.Generic;
using System.Linq;

/* ------------------------------------------------------------------------- */
///
/// NewsMonitor
///
/// <summary>
/// Provides functionality to monitor news.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class NewsMonitor : MonitorBase
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// NewsMonitor
    ///
    /// <summary>
    /// Initializes a new instance of the NewsMonitor class with the
    /// specified settings.
    /// </summary>
    ///
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public NewsMonitor(SettingsFolder settings, IAggregator events) : base(settings, events)
    {
        // RetryCount is fixed at 3 and RetryInterval at one minute. Version comes from the
        // settings.
        InnerMonitor = new ArticleMonitor()
        {
            RetryCount    = 3,
            RetryInterval = TimeSpan.FromMinutes(1),
            Version       = Settings.Version
        };

        InnerMonitor.Subscribe(WhenReceived);
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// InnerMonitor
    ///
    /// <summary>
    /// Gets the article monitor.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public ArticleMonitor InnerMonitor { get; }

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
    public override void Start(TimeSpan delay) => InnerMonitor.Start(delay);

    /* --------------------------------------------------------------------- */
    ///
    /// Stop
    ///
    /// <summary>
    /// Stops the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public override void Stop() => InnerMonitor.Stop();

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
        // The global switch and the news switch must both be true. NotifyFacade passes a three
        // minute delay here, longer than the other monitors get.
        var settings = Settings.Value;
        if (settings.Notification && settings.News.Notification) Start(delay);
        else Stop();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenReceived
    ///
    /// <summary>
    /// Invokes when the news is downloaded.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenReceived(Uri uri, IEnumerable<Article> value)
    {
        // Counts only the articles actually published, for the debug log at the end.
        var queued = 0;

        // The batch is walked from last to first, so notices are published in the reverse of the
        // received order.
        foreach (var e in value.Reverse())
        {
            // On the first batch _previous is null, so every article is published. After that, an
            // article equal to one in the last batch is skipped. Example: last batch [A, B] and
            // new batch [C, A, B]. The walk visits B, A, C, skips B and A, publishes C, and logs
            // Received:1/3.
            if (_previous != null && _previous.Contains(e)) continue;

            var item = new NotifyItem
            {
                Title        = Properties.Resources.TitleNews,
                Description  = e.Title,
                Value        = e.Uri,
                Priority     = NotifyPriority.High,
                InitialDelay = TimeSpan.FromSeconds(30),
                DisplayTime  = TimeSpan.FromSeconds(60),
            };

            // High priority matters in NotifyFacade: when a High notice closes without a click,
            // every queued High item is cleared, so a burst of news is dismissed together.
            Aggregator.GetEvents()?.Notify.Publish(item);
            ++queued;
        }

        // The whole new batch replaces the old one, so only the directly preceding batch is
        // remembered. An article that drops out and later returns is notified again.
        _previous = value.ToList();
        this.LogDebug($"Received:{queued}/{value?.Count() ?? -1}");
    }

    #endregion

    #region Fields
    /// <summary>
    /// Holds the last received batch. It stays null until WhenReceived first runs.
    /// </summary>
    private IList<Article> _previous;
    #endregion
}
