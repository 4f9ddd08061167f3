using System;
using System.Collections.Generic;
using System.Linq;
using Milaria.Forms.Behaviors;
using Milaria.Text.Extensions;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// ProcessBehavior
    ///
    /// <summary>
    /// Represents the behavior when the ProcessMessage object is received.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ProcessBehavior : MessageBehavior<ProcessMessage>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ProcessBehavior
        ///
        /// <summary>
        /// Initializes a new instance of the ProcessBehavior class with
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="aggregator">Message aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public ProcessBehavior(Milaria.IAggregator aggregator) : base (aggregator, e =>
        {
            // A failed launch is logged and not rethrown. A bad path or an empty argument list
            // must not bring down the tray helper.
            try
            {
                // First throws when Arguments is empty, which the catch below absorbs. The first
                // element is the executable or URL to start.
                var file = e.Arguments.First();
                // Every later element is quoted and joined with spaces, so a URL or path holding
                // spaces reaches the process as one argument. For example, ["a", "b c"] after the
                // first element becomes "a" "b c".
                var arguments = string.Join(" ", e.Arguments.Skip(1).Select(v => v.Quote()));
                System.Diagnostics.Process.Start(file, arguments);
            }
            catch (Exception err) { Milaria.Logger.Warn(err); }
        }) { }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// ProcessMessage
    ///
    /// <summary>
    /// Represents the message object containing an argument information
    /// of the command line to execute the external process.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ProcessMessage
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ProcessMessage
        ///
        /// <summary>
        /// Initializes a new instance of the ProcessMessage class with
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="args">Arguments.</param>
        ///
        /* ----------------------------------------------------------------- */
        public ProcessMessage(IEnumerable<string> args) => Arguments = args;

        #endregion

        #region Propertties

        /* ----------------------------------------------------------------- */
        ///
        /// Arguments
        ///
        /// <summary>
        /// Gets the arguments to execute the external process.
        /// </summary>
        /// 
        /// <remarks>
        /// The first element expresses the path to the external process.
        /// The second and subsequent elements express the command-line
        /// arguments.
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> Arguments { get; }

        #endregion
    }
}
