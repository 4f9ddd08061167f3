namespace Milaria.Services.Widgets.App.Tasktray;

/* ------------------------------------------------------------------------- */
///
/// EventAggregatorConverter
///
/// <summary>
/// Provides extended methods to convert the event aggregator.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public static class EventAggregatorConverter
{
    /* --------------------------------------------------------------------- */
    ///
    /// GetEvents
    ///
    /// <summary>
    /// Gets the events class from the specified event aggregator object.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static EventAggregator GetEvents(this IAggregator e) => e as EventAggregator;
}
