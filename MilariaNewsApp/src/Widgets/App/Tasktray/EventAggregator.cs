using Milaria.Clock;
using Milaria.Forms;
using Milaria.Weather;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// EventAggregator
    ///
    /// <summary>
    /// Represents the event aggregator object.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class EventAggregator : IEventAggregator
    {
        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Gets a RelayEvent(T) value that notifies to show object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RelayEvent Show { get; } = new RelayEvent();

        /* ------------------------------------------------------------------ */
        ///
        /// Exit
        ///
        /// <summary>
        /// Gets a RelayEvent(T) value that notifies to the shutdown
        /// operation.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RelayEvent Exit { get; } = new RelayEvent();

        /* ------------------------------------------------------------------ */
        ///
        /// Notify
        ///
        /// <summary>
        /// Gets a RelayEvent(NotifyItem) value.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RelayEvent<NotifyItem> Notify { get; } = new RelayEvent<NotifyItem>();

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyNowcast
        ///
        /// <summary>
        /// Gets a RelayEvent(T) value.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RelayEvent<Nowcast> NotifyNowcast { get; } = new RelayEvent<Nowcast>();

        /* ------------------------------------------------------------------ */
        ///
        /// Execute
        ///
        /// <summary>
        /// Gets a RelayEvent(Command) value.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public RelayEvent<Command> Execute { get; } = new RelayEvent<Command>();
    }

    /* ---------------------------------------------------------------------- */
    ///
    /// EventAggregatorConverter
    ///
    /// <summary>
    /// Provides functionality to convert from Milaria.IEventAggregator instance
    /// to Tasktray.EventAggregator instance.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public static class EventAggregatorConverter
    {
        /* ------------------------------------------------------------------ */
        ///
        /// GetEvents
        ///
        /// <summary>
        /// Converts from the specified value into event aggregator.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public static EventAggregator GetEvents(this IEventAggregator @this) =>
            @this as EventAggregator;
    }
}
