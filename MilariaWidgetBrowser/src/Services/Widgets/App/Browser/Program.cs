using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Log;
using Milaria.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// Program
    ///
    /// <summary>
    /// Provides application-level APIs.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    internal static class Program
    {
        /* ----------------------------------------------------------------- */
        /// Main
        /// 
        /// <summary>
        /// Entry point of this application.
        /// </summary>
        /// 
        /// <param name="args">
        /// Initial command line arguments.
        /// </param>
        /// 
        /// <remarks>
        /// To use specific browser version, override BrowserSettings.Version
        /// property before creating the first instance of the MainForm class.
        /// 
        /// To use web pages with sound effects, override
        /// BrowserSettings.NavigationSounds before creating the first
        /// instance of the MainForm.
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        [STAThread]
        static void Main(string[] args)
        {
            var type = typeof(Program);

            try
            {
                Logger.Configure();
                Logger.ObserveTaskException();
                Logger.Info(type, Assembly.GetExecutingAssembly());
                Logger.Info(type, $"[ {string.Join(" ", args)} ]");

                // These must be set before the first MainForm is created, since the browser
                // settings are read when the first browser control is made.
                BrowserSettings.Version = BrowserVersion.Latest;
                BrowserSettings.NavigationSounds = false;

                // Handlers are attached before any form exists so that failures during startup are
                // also logged.
                AppDomain.CurrentDomain.UnhandledException += (s, e) => Logger.Error(type, $"{e.ExceptionObject}");
                Application.ThreadException += (s, e) => Logger.Error(type, e.Exception);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                var settings  = new SettingsFolder(Assembly.GetExecutingAssembly());
                var aggregator = new EventAggregator();

                var view = new MainForm(args) { Aggregator = aggregator };
                // Every launch opens the same named channel; only one process becomes the server,
                // and later launches pass their arguments to it.
                var messenger = new Messenger<IEnumerable<string>>("milaria/widget");
                if (messenger.IsServer) Logger.Warn(type, "Execute as server");

                // The presenter is disposed only after Application.Run returns, so its
                // subscriptions live as long as the window.
                using (var presenter = new MainPresenter(view, messenger, settings, aggregator))
                {
                    Application.Run(view);
                }
            }
            catch (Exception err)
            {
                // A failed start reports -1 so a calling script can tell it apart from a normal
                // exit.
                Environment.ExitCode = (int)ExitCode.Failure;
                Logger.Error(type, err);
            }
        }
    }
}
