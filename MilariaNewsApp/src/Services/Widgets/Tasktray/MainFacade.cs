/*
 * Runs four monitors that feed one notice queue, shows the queued notices one at a time, and turns
 * a user's answer into a start command. Each monitor's notices are pushed into the queue, and
 * every queue change calls Dequeue, which hands one notice to Notify and sets _busy. The monitors
 * report the user's response through Invoke, which calls Select for real choices, clears _busy and
 * pulls the next notice. The GetArguments overloads build argument lists whose first element is
 * what gets started. GetSettings and Reload give the settings view a detached copy and a way to
 * apply it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Milaria.Collections;
using Milaria.Text.Extensions;
using Milaria.Services.News;
using Milaria.Services.Widgets.Mixin.Settings;
using Milaria.Services.Widgets.Mixin.Uri;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainFacade
    ///
    /// <summary>
    /// Provides the logic that runs the monitors, queues their notices and
    /// builds the command lines to start.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class MainFacade : DisposableBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MainFacade
        ///
        /// <summary>
        /// Initializes a new instance of the MainFacade class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Setting list.</param>
        ///
        /* ----------------------------------------------------------------- */
        public MainFacade(SettingFolder settings)
        {
            // The queue must exist before the subscriptions below hand its Enqueue to the
            // monitors.
            _queue  = new NoticeQueue();

            // The news and hot-news monitors receive the same list instance, so they share it
            // rather than each getting a separate copy.
            var list  = new List<Article>();
            // Invoke is each monitor's callback for a notice's outcome, and it is what frees the
            // queue for the next notice.
            var news  = new NewsMonitor(settings,    list, Invoke);
            var hot   = new HotNewsMonitor(settings, list, Invoke);
            var eol   = new EolMonitor(settings, Invoke);
            var apps  = new UpdateMonitor(settings, Invoke);

            _settings    = settings;
            // Kept so that Reset and Dispose can reach all four monitors in this order.
            _monitors    = new List<MonitorBase>  { news, hot, eol, apps };
            // Each subscription forwards a monitor's notices into the queue, and the handles are
            // kept so Dispose can detach them.
            _subscriber  = new List<IDisposable>
            {
                news.Subscribe(_queue.Enqueue),
                hot.Subscribe(_queue.Enqueue),
                eol.Subscribe(_queue.Enqueue),
                apps.Subscribe(_queue.Enqueue),
            };

            // Every queue change, including each Enqueue, tries to show the next notice.
            _queue.CollectionChanged += CollectionChanged;
            // Removing the handler is registered as a disposable, so Dispose detaches it together
            // with the monitor subscriptions.
            _subscriber.Add(Disposable.Create(() => _queue.CollectionChanged -= CollectionChanged));
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Minimize
        ///
        /// <summary>
        /// Gets a value indicating whether the applicaton is minimized
        /// at startup.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Minimize => _settings.Value.Startup.HasFlag(StartupType.Minimize);

        /* ----------------------------------------------------------------- */
        ///
        /// Notify
        ///
        /// <summary>
        /// Gets or sets the callback that the message is received.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Action<NoticeMessage> Notify { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Select
        ///
        /// <summary>
        /// Gets or sets the callback that the notification balloon
        /// is selected.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public NoticeCallback Select { get; set; }

        #endregion

        #region Method

        /* ----------------------------------------------------------------- */
        ///
        /// Reset
        ///
        /// <summary>
        /// Resets all monitors.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Reset()
        {
            // Resets NewsMonitor, HotNewsMonitor, EolMonitor and then UpdateMonitor, in list
            // order.
            foreach (var e in _monitors) e.Reset();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Reload
        ///
        /// <summary>
        /// Reloads all monitors.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Reload() => Logger.Try(() =>
        {
            // The settings are loaded before the monitors restart so that the monitors see the new
            // values; if Load throws, Reset is not reached.
            _settings.Load();
            Reset();
        });

        /* ----------------------------------------------------------------- */
        ///
        /// GetArguments
        ///
        /// <summary>
        /// Gets the command line for the external process.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> GetArguments() => new[] {
            _settings.Value.View != ViewType.Browser ?
            _settings.ExecutablePath :
            ContentType.Home.ToUri().With(_settings).ToString()
        };

        /* ----------------------------------------------------------------- */
        ///
        /// GetArguments
        ///
        /// <summary>
        /// Gets the command line for the external process with
        /// the specified URL.
        /// </summary>
        ///
        /// <param name="src">URL.</param>
        ///
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> GetArguments(Uri src)
            => GetArguments(src, string.Empty);

        /* ----------------------------------------------------------------- */
        ///
        /// GetArguments
        ///
        /// <summary>
        /// Gets the command line for the external process with
        /// the specified URL and medium.
        /// </summary>
        ///
        /// <param name="src">URL.</param>
        ///
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> GetArguments(Uri src, string medium)
        {
            // With a browser set, the executable comes first and the URI is its argument;
            // otherwise the URI alone is the first element, which ProcessBehavior starts directly.
            // For example, the help URI gives two elements when HasBrowser is true and one when it
            // is false.
            return _settings.HasBrowser() ?
                   new[] { _settings.ExecutablePath, MakeUri(src, medium).ToString() } :
                   new[] { MakeUri(src, medium).ToString() };
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetSettings
        ///
        /// <summary>
        /// Gets the settings from a file.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingFolder GetSettings()
        {
            // The settings view edits this separate folder, which has the same version, and
            // AutoSave is off. The live settings change only when Reload runs after the view
            // saves.
            var dest = new SettingFolder(_settings.Version)
                     { AutoSave = false };
            // If the load fails, it goes through Logger.Try and the folder is still returned, in
            // its unloaded state.
            Logger.Try(dest.Load);
            return dest;
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        // Dispose(bool disposing)
        /* ----------------------------------------------------------------- */
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases anything; on the finalizer path nothing is touched.
            if (!disposing) return;
            // The subscriptions and the queue handler are released first, so no notice reaches the
            // queue or Dequeue while the monitors are being disposed.
            foreach (var e in _subscriber) e.Dispose();
            foreach (var e in _monitors) e.Dispose();
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        // Dequeue
        /* ----------------------------------------------------------------- */
        private void Dequeue()
        {
            // _busy keeps one notice on screen at a time: while a notice waits for its result,
            // further queue changes return here without showing anything.
            if (_busy || _queue.Empty) return;

            // The flag is set before the queue is touched, so any CollectionChanged raised while
            // an item is removed re-enters this method and returns early.
            _busy = true;
            try
            {
                var current = _queue.Dequeue();
                // A null item means nothing is shown, so _busy is released here; otherwise it
                // stays set until Invoke receives the notice's result.
                if (current != null)
                {
                    // The display time is logged in whole seconds, so 4.6 seconds prints as 5.
                    Logger.Debug($"[{current.Title}] {current.Text} ({current.DisplayTime.TotalSeconds:F0})");
                    Notify?.Invoke(current);
                }
                else _busy = false;
            }
            catch
            {
                // A failure while taking or showing a notice clears _busy before rethrowing, so
                // later queue changes can still show notices.
                _busy = false;
                throw;
            }
        }

        /* ----------------------------------------------------------------- */
        // Invoke
        /* ----------------------------------------------------------------- */
        private void Invoke(NoticeMessage src, NoticeResult result)
        {
            try
            {
                // Timeout and the zero value of NoticeResult both count as a dismissal and do not
                // reach Select; any other result is treated as a user choice.
                var dismissed = result == NoticeResult.Timeout || result == 0;
                if (!dismissed) Select?.Invoke(src, result);
            }
            finally
            {
                // When an error-priority notice times out, the queued notices of that priority are
                // cleared instead of being shown one after another.
                var errorTimedOut = result == NoticeResult.Timeout &&
                           src.Priority == NoticePriority.Error;
                if (errorTimedOut) _queue.Clear(src.Priority);
                // This runs in finally, so even when Select throws, the queue is released and
                // moves on. For example, with A shown and B queued, A's result arrives here, _busy
                // drops to false and Dequeue shows B.
                _busy = false;
                Dequeue();
            }
        }

        /* ----------------------------------------------------------------- */
        // MakeUri
        /* ----------------------------------------------------------------- */
        private Uri MakeUri(Uri src, string medium)
            => medium.HasValue() ?
               src.With(_settings, medium) :
               src.With(_settings);

        #region System.Collections.Specialized.NotifyCollectionChangedEventHandler

        /* ----------------------------------------------------------------- */
        ///
        /// CollectionChanged
        ///
        /// <summary>
        /// Dequeues the message when the collection is changed.
        /// </summary>
        ///
        /// <param name="s">Object that fires the event.</param>
        /// <param name="e">Event arguments.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void CollectionChanged(object s, EventArgs e) => Dequeue();

        #endregion

        #endregion

        #region Fields
        private readonly SettingFolder _settings;
        private readonly NoticeQueue _queue;
        /// <summary>
        /// The monitors that feed the queue; Reset and Dispose walk them in list order.
        /// </summary>
        private readonly List<MonitorBase> _monitors;
        private readonly List<IDisposable> _subscriber;
        /// <summary>
        /// True from the moment a notice is taken from the queue until Invoke handles its result.
        /// </summary>
        private bool _busy = false;
        #endregion
    }
}
