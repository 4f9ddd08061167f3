/*
 * Handles a close message by killing every running process with either of the two widget process
 * names, disposing the given form and then ending the message loop. Closing the tray this way also
 * takes down the windows it started.
 */
using System.Windows.Forms;
using Milaria.Forms.Behaviors;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// ExitBehavior
    ///
    /// <summary>
    /// Represents the behavior that closes application.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ExitBehavior : MessageBehavior<Milaria.CloseMessage>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ExitBehavior
        ///
        /// <summary>
        /// Initializes a new instance of the ExitBehavior class with the
        /// specified arguments.
        /// </summary>
        /// 
        /// <param name="view">View.</param>
        ///
        /* ----------------------------------------------------------------- */
        public ExitBehavior(Form view, Milaria.IAggregator aggregator) : base(aggregator, _ =>
        {
            // The matching processes are ended first, while this process is still inside its
            // message loop.
            var browsers = System.Diagnostics.Process.GetProcessesByName("MilariaWidgetBrowser");
            foreach (var e in browsers) e.Kill();
            var compacts = System.Diagnostics.Process.GetProcessesByName("MilariaWidgetCompact");
            foreach (var e in compacts) e.Kill();
            // Application.Exit makes Application.Run in Main return, and its using blocks then
            // release the settings and the messenger.
            view.Dispose();
            Application.Exit();
        }) { }
        #endregion
    }
}
