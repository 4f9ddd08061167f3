/*
 * Shows queued notifications one at a time, and shows nowcast notices in their own window.
 * Monitors publish NotifyItems, NotifyFacade puts them in the queue, and each change to the queue
 * calls WhenNotify. WhenNotify dequeues one item and shows it unless one is already on screen.
 * When the view reports Completed, the flag is cleared and the next item is pulled. Clicks in the
 * view go to NotifyFacade.Execute together with the part that was clicked.
 */
using System;
using Milaria;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Weather.Forms;
using Milaria.Weather.Forms.Conversions;
using Milaria.Widgets.Conversions;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NotifyPresenter
    ///
    /// <summary>
    /// Provides functionality of the presenter object for the notification
    /// event.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NotifyPresenter : PresenterBase<INotifyView, NotifyFacade, SettingsFolder>
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the NotifyPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="view">View.</param>
        /// <param name="queue">Queue.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NotifyPresenter(INotifyView view, NotifyQueue queue,
            SettingsFolder settings, IEventAggregator events) :
            base(view,
            new NotifyFacade(queue, settings, events),
            settings, events)
        {
            // Nowcast values arrive here directly and never pass through the queue or the _busy
            // flag.
            EventAggregator?.GetEvents()?.NotifyNowcast.Subscribe(WhenNotifyNowcast);

            View.Selected += (s, e) => Model.Execute(View.Value, e.Value);
            View.Completed += (s, e) => WhenCompleted();
            // Every change to the queue triggers WhenNotify, which returns early while an item is
            // showing; such items stay queued until Completed.
            Model.Queue.CollectionChanged += (s, e) => WhenNotify();

            // Program loads the settings before building this presenter, and NotifyFacade
            // subscribes to Loaded only afterwards, so this call is what first starts the
            // monitors.
            Model.Update();
        }

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNotify
        ///
        /// <summary>
        /// Invokes when the notification event has occurred.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNotify()
        {
            if (_busy) return;
            _busy = true;

            try
            {
                var item = Model.Queue.Dequeue();
                // A null item means the queue was empty, so the flag is released at once.
                // Otherwise it stays set until Completed.
                if (item != null)
                {
                    this.LogDebug($"{item.Description}");
                    // The style is chosen by the item's title, so items from different monitors,
                    // which set different titles, can look different.
                    Sync(() => View.Show(item, NotifyStyles.Get(item.Title)));
                }
                else _busy = false;
            }
            catch (Exception e)
            {
                // On failure the flag is released so that a later queue change can still show
                // items.
                this.LogWarn(e.ToString());
                _busy = false;
            }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNotifyNowcast
        ///
        /// <summary>
        /// Invokes when the nowcast notification event has occurred.
        /// </summary>
        ///
        /// <param name="value">Nowcast issue.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNotifyNowcast(Weather.Nowcast value)
        {
            Sync(() =>
            {
                var view = Views.CreateNowcastView();
                // The presenter exists only inside this block and is disposed right after
                // view.Show returns. The item is built from the raw nowcast value.
                using (var presenter = new NowcastPresenter(view, EventAggregator)) view.Show(value.ToNotifyItem());
            });
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenCompleted
        ///
        /// <summary>
        /// Invokes when the notification event has completed.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenCompleted()
        {
            // The flag must be cleared before WhenNotify is called; in the other order, WhenNotify
            // would return early and the next item would stay queued.
            _busy = false;
            WhenNotify();
        }

        #endregion

        #region Fields
        private bool _busy = false;
        #endregion
    }
}
