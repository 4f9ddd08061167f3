/*
 * Starts the widget browser inside Logger.Try: it first hooks unhandled-exception logging, then
 * opens a Messenger on a fixed channel name. When ipc.Server is false, the process only publishes
 * its arguments on that channel and exits. Otherwise it configures logging and WebControl globals,
 * loads browser settings for the assembly version, binds a MainPresenter to a MainWindow and runs
 * the message loop until the window closes.
 */
using System;
using System.Windows.Forms;
using Milaria.Collections.Extensions;
using Milaria.Forms.Controls;
using Milaria.Logging.NLog;
using Milaria.Reflection.Extensions;
using Milaria.Services.Widgets.Ipc;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// Program
    ///
    /// <summary>
    /// Application start-up class.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    internal static class Program
    {
        /* ------------------------------------------------------------------ */
        ///
        /// Main
        ///
        /// <summary>
        /// Handles the startup event of the application.
        /// </summary>
        ///
        /// <param name="args">Application parameters.</param>
        ///
        /* ------------------------------------------------------------------ */
        [STAThread]
        static void Main(string[] args) => Logger.Try(() =>
        {
            // Registered first so that failures during logger, settings or window setup are still
            // logged.
            ObserveException();

            using (var ipc = new Messenger("milaria/widget/browser"))
            {
                // The receiving process's MainPresenter subscription posts an activation and
                // navigates to the first argument starting with "http".
                if (!ipc.Server) ipc.Publish(args);
                else
                {
                    Logger.Configure(new LoggerSource());
                    Logger.Info(typeof(Program).Assembly);
                    Logger.Info($"[ {args.Join(" ")} ]");

                    // Must run before MainWindow is created, since its constructor builds both
                    // WebControl instances.
                    SetBrowserSettings();
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                    // Settings stay undisposed until Application.Run returns, so window moves and
                    // resizes written through MainFacade land on a live object.
                    using (var settings = SettingFactory.CreateForBrowser(typeof(Program).Assembly.GetSoftwareVersion()))
                    {
                        var dest = new MainWindow();
                        // Binding before Run lets OnBind apply the saved location and size and
                        // start the menu before the window is first shown.
                        dest.Bind(new MainPresenter(settings, ipc, args));
                        System.Windows.Forms.Application.Run(dest);
                    }
                }
            }
        });

        /* ------------------------------------------------------------------ */
        ///
        /// ObserveException
        ///
        /// <summary>
        /// Observes the unhandled exception.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private static void ObserveException()
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                Logger.Error(e.ExceptionObject.ToString());

            System.Windows.Forms.Application.ThreadException += (s, e) =>
                Logger.Error(e.Exception);

            Logger.ObserveTaskException();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// SetBrowserSettings
        ///
        /// <summary>
        /// Sets the settings for the browser.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private static void SetBrowserSettings()
        {
            WebControl.NavigationSounds = false;
            WebControl.EmulateVersion   = WebControlVersion.Latest;

            Logger.Debug($"Browser:{WebControl.EmulateVersion}");
        }
    }
}
