namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;

/* ------------------------------------------------------------------------- */
///
/// EventAggregator
///
/// <summary>
/// Provides functionality to aggregate events.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class EventAggregator : IAggregator
{
    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// Show
    ///
    /// <summary>
    /// Gets the event to show the view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RelayEvent Show { get; } = new RelayEvent();

    /* --------------------------------------------------------------------- */
    ///
    /// Exit
    ///
    /// <summary>
    /// Gets the event to exit the application.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RelayEvent Exit { get; } = new RelayEvent();

    /* --------------------------------------------------------------------- */
    ///
    /// Notify
    ///
    /// <summary>
    /// Gets the event to notify information.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RelayEvent<NotifyItem> Notify { get; } =
        new RelayEvent<NotifyItem>();

    /* --------------------------------------------------------------------- */
    ///
    /// Execute
    ///
    /// <summary>
    /// Gets the event to execute the specified command.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public RelayEvent<Command> Execute { get; } = new RelayEvent<Command>();

    #endregion
}
