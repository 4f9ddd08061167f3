/*
 * Starts the application. It sets up logging and task-exception observation, then records the
 * assembly and the arguments. Next it configures web control features and WinForms rendering.
 * Finally it wires settings, an event aggregator, the main form and a messenger into a presenter
 * and runs the message loop. The presenter is disposed when the loop ends, and any exception
 * escaping this sequence is logged and sets the exit code to -1.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Milaria;
using Milaria.Log;
using Milaria.Processes;
using Milaria.Forms;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// Program
    /// 
    /// <summary>
    /// Defines the entry-point of the application.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    internal static class Program
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Main(String[])
        /// 
        /// <summary>
        ///  Gets the main entry point for the application.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [STAThread]
        private static void Main(string[] args)
        {
            var type = typeof(Program);

            try
            {
                // Logging is configured first so the Info calls below, and any startup failure,
                // can be recorded.
                Operations.Configure();
                Operations.ObserveTaskException();
                Operations.Info(type, Assembly.GetExecutingAssembly());
                Operations.Info(type, $"Arguments:{string.Join(" ", args)}");

                WebControl.FeatureControl.Emulation = BrowserVersion.Latest;
                WebControl.FeatureControl.NavigationSounds = false;

                // Both calls must come before the first window is created, so MainForm is built
                // only after them.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                var settings   = new SettingsFolder();
                var ev         = new EventAggregator();
                var view       = new MainForm(args) { EventAggregator = ev };
                // The messenger is keyed by the product name from settings. When this instance
                // takes the server role, that is logged as a warning.
                var messenger  = new Messenger<string[]>(settings.Product);

                if (messenger.IsServer) Operations.Warn(type, "Execute as server");
                // The using block disposes the presenter once Application.Run returns after the
                // form closes, or if Run throws.
                using (new MainPresenter(view, messenger, settings, ev)) Application.Run(view);
            }
            catch (Exception err)
            {
                // A nonzero exit code marks the failed start for whoever launched the process.
                Environment.ExitCode = -1;
                Operations.Error(type, err.ToString());
            }
        }

        #endregion
    }
}
