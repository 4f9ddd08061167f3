/*
 * Starts the tray application as a single instance. The first process to create the named
 * messenger becomes the server: it sets up exception logging and logging, loads the settings, and
 * runs the tray window with a MainPresenter. A later process only forwards its arguments to the
 * server and exits. The messenger and the settings stay alive until the message loop ends.
 */
using System;
using System.Windows.Forms;
using Milaria.Logging.NLog;
using Milaria.Collections.Extensions;
using Milaria.Reflection.Extensions;
using Milaria.Services.Widgets.Ipc;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// Program
    ///
    /// <summary>
    /// Represents the program entry.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    internal static class Program
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Main
        ///
        /// <summary>
        /// Defines the main entry point.
        /// </summary>
        ///
        /// <param name="args">Command-line arguments.</param>
        ///
        /* ----------------------------------------------------------------- */
        [STAThread]
        static void Main(string[] args) => Logger.Try(() =>
        {
            using (var ipc = new Messenger("milaria/widget/tasktray"))
            {
                // A second launch passes its arguments to the running instance, whose presenter
                // responds by opening the view, and then exits without showing a window.
                if (!ipc.Server)
                {
                    ipc.Publish(args);
                    return;
                }

                // From here on, exceptions from tasks, the app domain and the UI thread are routed
                // to the log.
                ObserveException();

                Logger.Configure(new LoggerSource());
                Logger.Info(typeof(Program).Assembly);
                Logger.Info($"[ {args.Join(" ")} ]");

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                using (var settings = SettingFactory.Create(typeof(Program).Assembly.GetSoftwareVersion()))
                {
                    Logger.Debug($"{settings.Value.View}, 0x{settings.Value.Notice:x}, {settings.Value.LastChecked}");
                    // Stores the running version in the settings value as a three-part string.
                    settings.Value.Version = settings.Version.ToString(3, false);
                    var dest = new TasktrayWindow();
                    dest.Bind(new MainPresenter(settings, ipc));
                    // Blocks until Application.Exit is called by the close behavior; the using
                    // blocks then dispose the settings and the messenger.
                    Application.Run(dest);
                }
            }
        });

        /* ----------------------------------------------------------------- */
        ///
        /// ObserveException
        ///
        /// <summary>
        /// Observes all exceptions.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private static void ObserveException()
        {
            Logger.ObserveTaskException();

            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                Logger.Error(e.ExceptionObject.ToString());

            Application.ThreadException += (s, e) => Logger.Error(e.Exception);
        }
    }
}
