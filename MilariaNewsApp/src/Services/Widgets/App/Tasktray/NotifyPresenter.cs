namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Log;
using System;

/* ------------------------------------------------------------------------- */
///
/// NotifyPresenter
///
/// <summary>
/// Provides the presentation logic for the notification view.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class NotifyPresenter : PresenterBase<INotifyForm, NotifyFacade, SettingsFolder>
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// NotifyPresenter
    ///
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    ///
    /// <param name="view">Notify view.</param>
    /// <param name="queue">Notify queue.</param>
    /// <param name="settings">Application settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public NotifyPresenter(INotifyForm view, NotifyQueue queue, SettingsFolder settings, IAggregator events) :
        base(view, new NotifyFacade(queue, settings, events), settings, events)
    {
        // Selection is handled in the facade with the item now on screen and the component that
        // was clicked.
        View.Selected  += (s, e) => Model.Execute(View.Value, e.Value);
        View.Completed += (s, e) => WhenCompleted();

        // Every change to the queue, adding or clearing, tries to show the next item.
        Model.Queue.CollectionChanged += (s, e) => WhenNotify();
        Model.Update();
    }

    #endregion

    #region Implementations

    /* --------------------------------------------------------------------- */
    ///
    /// WhenNotify
    ///
    /// <summary>
    /// Invokes when the notification item is added to a queue.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenNotify()
    {
        // Only one notice is shown at a time; the flag is cleared when the view completes, on an
        // empty queue or on an error.
        lock (_lock)
        {
            if (_busy) return;
            _busy = true;
        }

        try
        {
            var item = Model.Queue.Dequeue();
            if (item != null)
            {
                this.LogDebug(item.Description ?? string.Empty);
                // The view is touched on the UI thread because queue events may arrive on any
                // thread.
                Sync(() => View.Show(item, NotifyStyles.Get(item.Title)));
            }
            else _busy = false;
        }
        catch (Exception err)
        {
            this.LogWarn(err);
            _busy = false;
        }
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenCompleted
    ///
    /// <summary>
    /// Invokes when the balloon notification is disappeared.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenCompleted()
    {
        _busy = false;
        // Shows the next queued item, if any, as soon as the current one closes.
        WhenNotify();
    }

    #endregion

    #region Fields
    private bool _busy;
    private readonly object _lock = new object();
    #endregion
}
