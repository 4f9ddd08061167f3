/*
 * Starts the tasktray process, or hands off to one already running. Bootstrap creates the
 * settings, event aggregator and messenger. If another instance owns the messenger, it sends a
 * Show command and quits. It handles an install run, and otherwise calls App, which loads
 * settings, builds the main and notify presenters and runs the message loop. Exceptions thrown
 * during these steps on this thread are logged as errors.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Milaria;
using Milaria.Log;
using Milaria.Net.Http;
using Milaria.Processes;
using Milaria.Forms;
using Milaria.Services.Http;
using Milaria.Settings;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// Program
    ///
    /// <summary>
    /// Represents the entry point which can boot.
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
        /// Represents the entry point.
        /// </summary>
        ///
        /// <param name="args">Arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        [STAThread]
        private static void Main(string[] args) => Bootstrap(args, App);

        /* ------------------------------------------------------------------ */
        ///
        /// Bootstrap
        ///
        /// <summary>
        /// Exec the specified entry point function within the error handling.
        /// </summary>
        ///
        /// <param name="args">Arguments.</param>
        /// <param name="exec">Entry point function.</param>
        ///
        /* ------------------------------------------------------------------ */
        private static void Bootstrap(string[] args,
            Action<SettingsFolder, EventAggregator, Messenger<string[]>> exec)
        {
            var type = typeof(Program);

            try
            {
                var settings = new SettingsFolder();
                var events   = new EventAggregator();
                var messenger = new Messenger<string[]>(settings.Product);

                // Only one process is the messenger's server. Any later launch just sends "Show"
                // to it, where MainFacade activates the main window, and exits before logging is
                // set up. This check comes before the install check, so an install run while an
                // instance is running only sends Show.
                if (!messenger.IsServer)
                {
                    messenger.Publish(new[] { CommandType.Show.ToString() });
                    return;
                }

                Milaria.Log.Operations.Configure();
                Milaria.Log.Operations.ObserveTaskException();
                Milaria.Log.Operations.Info(type, Assembly.GetExecutingAssembly());

                // The match ignores case, so "INSTALL" also counts; only the first argument is
                // examined.
                if (args.Length != 0 && args[0].ToLowerInvariant() == "install")
                {
                    NotifyInstall(settings);
                    return;
                }

                exec(settings, events, messenger);
            }
            catch (Exception e) { Milaria.Log.Operations.Error(type, e.ToString()); }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// App
        ///
        /// <summary>
        /// Starts the notify and main window.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        /// <param name="messenger">Messenger.</param>
        ///
        /* ------------------------------------------------------------------ */
        private static void App(SettingsFolder settings, EventAggregator events, Messenger<string[]> messenger)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Settings are loaded first so that MainPresenter starts the child process with the
            // loaded executable path. NotifyFacade subscribes to Loaded only later and is started
            // by NotifyPresenter's own Update call.
            settings.Load();
            // Application.Run with no form keeps the message loop going until an exit is
            // requested. The presenters are then disposed in reverse order, notify before main.
            using (new MainPresenter(Views.CreateMainView(), messenger, settings, events))
            using (new NotifyPresenter(Views.CreateNotifyView(), new NotifyQueue(), settings, events))
            { Application.Run(); }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// NotifyInstall
        ///
        /// <summary>
        /// Notifies the installation and saves the checked time.
        /// </summary>
        ///
        /// <param name="settings">Settings.</param>
        ///
        /* ------------------------------------------------------------------ */
        private static void NotifyInstall(SettingsFolder settings)
        {
            // Waits at most 10 seconds; on timeout Wait returns false and the code continues.
            Milaria.Services.Http.Operations.NotifyInstall(
                ClientFactory.Create(),
                ContentUri.GetUpdateMessageUri(),
                settings.Version
            ).Wait(TimeSpan.FromSeconds(10));

            // Recording now as LastChecked makes UpdateMonitor.Start delay the first check by one
            // full interval after the install.
            settings.Save(new RemoteSettings { LastChecked = DateTime.Now });
            Milaria.Log.Operations.Info(typeof(Program), $"Install {DateTime.Now}");
        }
    }
}
