using Milaria.FileSystem;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// CommandOperator
    ///
    /// <summary>
    /// Provides utilities for the Command class.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class CommandOperator
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        ///
        /// <summary>
        /// Executes the command with the specified arguments.
        /// </summary>
        ///
        /// <param name="cmd">Command object.</param>
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Execute(this Command cmd,
            SettingsFolder settings,
            IAggregator     events
        ) => new CommandWorker(settings, events).Execute(cmd);
    }
}
