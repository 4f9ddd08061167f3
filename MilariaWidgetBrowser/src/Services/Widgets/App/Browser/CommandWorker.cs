/*
 * Dispatches a Command to one of two actions. Show either changes the stored content type in the
 * settings or requests the settings view. Browse turns a URL into a destination and publishes it
 * on the aggregator's Browse event. Any other command type is only logged at debug level. Both
 * actions use only the first argument, and both catch and log their exceptions, so a bad type name
 * or URL is written as a warning instead of being thrown out of Execute.
 */
using Milaria.FileSystem;
using Milaria.Log;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Linq;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// CommandWorker
    ///
    /// <summary>
    /// Executes the specified Command.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class CommandWorker
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// CommandWorker
        ///
        /// <summary>
        /// Initializes a new instance of the CommandWorker class with
        /// the specified arguments.
        /// </summary>
        ///
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public CommandWorker(SettingsFolder settings, IAggregator events)
        {
            Settings   = settings;
            Aggregator = events;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the settings information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Aggregator
        ///
        /// <summary>
        /// Get the event aggregator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IAggregator Aggregator { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        ///
        /// <summary>
        /// Executes the specified command.
        /// </summary>
        ///
        /// <param name="cmd">Command object.</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Execute(Command cmd)
        {
            // The switch is outside any try block. Only the work inside Show and Browse is
            // guarded.
            switch (cmd.Type)
            {
                case CommandType.Show:
                    // FirstOrDefault yields null for an empty argument list, and Show treats that
                    // as nothing to do.
                    Show(cmd.Arguments.FirstOrDefault());
                    break;
                case CommandType.Browse:
                    // Notice decides which form of the destination URI is built. An empty argument
                    // list passes null, which the Uri constructor rejects, and the catch then logs
                    // it.
                    Browse(cmd.Arguments.FirstOrDefault(), cmd.Notice);
                    break;
                default:
                    // ToArray turns the arguments into the array that string.Join receives. For
                    // example, an ignored type with arguments a and b logs them as "a,b".
                    this.LogDebug(string.Format("Ignore:{0}\tArguments:{1}", cmd.Type, string.Join(",", cmd.Arguments.ToArray())));
                    break;
            }
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the specified type.
        /// </summary>
        /// 
        /// <param name="type">Type name. </param>
        ///
        /* ----------------------------------------------------------------- */
        private void Show(string type)
        {
            try
            {
                // A null or empty type name leaves the settings untouched.
                if (string.IsNullOrEmpty(type)) return;

                // The parse ignores case, so "clock" and "Clock" give the same value. An unknown
                // name throws ArgumentException, which the catch logs. Enum.Parse also accepts
                // numeric text and comma-separated names.
                var value = (ContentType)Enum.Parse(typeof(ContentType), type, true);
                // Values that IsContent rejects stop here, so they neither change settings nor
                // publish anything.
                if (!value.IsContent()) return;

                // A request for settings publishes the Settings event and leaves the stored
                // content type as it was.
                if (value.HasContent(ContentType.Settings))
                {
                    Aggregator.GetEvents().Settings.Publish();
                }
                else
                {
                    // Online is stored with License added. For example, Online becomes Online |
                    // License before the assignment.
                    if (value.HasContent(ContentType.Online)) value |= ContentType.License;
                    Settings.Value.ContentType = value;
                }
            }
            catch (Exception err) { this.LogWarn(err); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Browse
        ///
        /// <summary>
        /// Browses the specified URL.
        /// </summary>
        /// 
        /// <param name="url">URL text.</param>
        /// <param name="notice">Notice flag.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void Browse(string url, bool notice)
        {
            try
            {
                // Relative or malformed text makes the Uri constructor throw, and the catch logs
                // the exception.
                var uri = new Uri(url);
                // The notice flag selects the With overload that takes the extra "notice"
                // argument.
                var dest = notice ? uri.With(Settings, "notice") : uri.With(Settings);
                // If the aggregator is not an EventAggregator, GetEvents returns null, and the
                // resulting exception is logged by the catch.
                Aggregator.GetEvents().Browse.Publish(dest);
            }
            catch (Exception err) { this.LogWarn(err); }
        }

        #endregion
    }
}
