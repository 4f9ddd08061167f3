/*
 * Turns article lists fetched by an ArticleMonitor into one Low-priority notification per article
 * not seen in the previous fetch. The inner monitor, switched by Start and Stop, calls
 * WhenReceived with each list. WhenReceived compares that list with the one kept in _previous,
 * publishes a NotifyItem linking to each new article, and then stores the new list. Update enables
 * monitoring only when notifications are on globally and for news and the view mode is not App.
 * NotifyFacade calls Update with a three-minute delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaria;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.News;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NewsMonitor
    ///
    /// <summary>
    /// Provides functionality to monitor articles for Tasktray.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NewsMonitor : MonitorBase
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// NewsMonitor
        ///
        /// <summary>
        /// Initializes a new instance of the NewsMonitor class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NewsMonitor(SettingsFolder settings, IEventAggregator events) : base(settings, events)
        {
            InnerMonitor = new ArticleMonitor
            {
                RetryCount    = 3,
                RetryInterval = TimeSpan.FromMinutes(1),
                Version       = Settings.Version,
            };

            // Each list the inner monitor delivers arrives in WhenReceived, which is the only
            // place that changes _previous.
            InnerMonitor.Subscribe(WhenReceived);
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
        public ArticleMonitor InnerMonitor { get; }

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
        public override void Start(TimeSpan delay) => InnerMonitor.Start(delay);

        /* ------------------------------------------------------------------ */
        ///
        /// Stop
        ///
        /// <summary>
        /// Stops monitoring.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public override void Stop() => InnerMonitor.Stop();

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
            if (Settings.Value.Notification &&
                Settings.Value.ViewMode != ViewMode.App &&
                Settings.Value.News.Notification) Start(delay);
            else Stop();
        }

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenReceived
        ///
        /// <summary>
        /// Invokes when the internal monitor received a new value.
        /// </summary>
        ///
        /// <param name="value">New value.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenReceived(IList<Article> value)
        {
            // The count covers published items only, not the list length, and it is used only in
            // the debug log below.
            var count = 0;
            foreach (var article in value)
            {
                // The first list has no predecessor, so every article in it is published. After
                // that, an article is new only if the previous list's Contains does not find it:
                // with a previous list [A, B] and a new list [B, C, D], C and D are published and
                // count ends at 2. The comparison is against the last list alone, so an article
                // that drops out and later returns is published again.
                if (_previous == null || !_previous.Contains(article))
                {
                    // The priority is Low, and when a Low item is handled NotifyFacade.Execute
                    // clears the Low items still queued, so opening one article drops the rest of
                    // a burst.
                    EventAggregator?.GetEvents()?.Notify.Publish(new NotifyItem
                    {
                        Priority = NotifyPriority.Low,
                        Title = Properties.Resources.TitleNews,
                        Description = article.Title,
                        Value = new Uri(article.Url),
                        InitialDelay = TimeSpan.FromSeconds(5),
                        DisplayTime = TimeSpan.FromSeconds(15),
                    });

                    ++count;
                }
            }

            _previous = value;
            // Logs new/total, which is "Received:2/3" for the example above; -1 stands for a null
            // list.
            this.LogDebug($"Received:{count}/{value?.Count ?? -1}");
        }

        #endregion

        #region Fields
        /// <summary>
        /// Holds the last list received, replaced whole and never merged. It is null until the
        /// first delivery, which makes every article in that first list new.
        /// </summary>
        private IList<Article> _previous;
        #endregion
    }
}
