/*
 * Starts the tasktray process and keeps a single running instance. A later launch only forwards a
 * Show command to the running one. An install run reports the installation and exits. A normal run
 * loads the settings, builds the main and notification presenters on one shared EventAggregator,
 * and runs the message loop.
 */
namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Log;
using Milaria.Net.Http;
using Milaria.Services.News;
using Milaria.Services.Updates;
using Milaria.Services.Weather;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/* ------------------------------------------------------------------------- */
///
/// Program
///
/// <summary>
/// Provides functionality to start the application.
/// </summary>
///
/* ------------------------------------------------------------------------- */
internal static class Program
{
    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Main
    ///
    /// <summary>
    /// Represents the entry point of the application.
    /// </summary>
    ///
    /// <param name="args">Command line arguments.</param>
    ///
    /* --------------------------------------------------------------------- */
    [STAThread]
    private static void Main(string[] args)
    {
        var type = typeof(Program);

        try
        {
            var settings   = new SettingsFolder(Assembly.GetExecutingAssembly());
            var aggregator = new EventAggregator();
            var messenger  = new Messenger<IEnumerable<string>>("milaria/widget");

            // The first process to open the messenger becomes the server. Any later launch sends a
            // one-element Show argument list, which MainFacade turns into a Command, and exits
            // before logging is configured.
            if (!messenger.IsServer)
            {
                messenger.Publish(new[] { CommandType.Show.ToString() });
                return;
            }

            Logger.Configure();
            Logger.ObserveTaskException();
            Logger.Info(type, Assembly.GetExecutingAssembly());

            // The install step runs without the UI, reports the installation and records the check time.
            if (args.Length > 0 && args[0].ToLowerInvariant() == "install")
            {
                NotifyInstall(settings);
                return;
            }

            // These handlers are added only for the UI run. The install path relies on the outer
            // catch.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                Logger.Error(type, e.ExceptionObject.ToString());

            Application.ThreadException += (s, e) =>
                Logger.Error(type, e.Exception);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Settings are loaded before the presenters are built, because MainPresenter reads
            // MinimizeStartup in its constructor and NotifyFacade loads the remote settings in its
            // own.
            settings.Load();

            // Both presenters share the aggregator. MainFacade answers Show, Execute and Exit, and
            // NotifyFacade receives every Notify. The using declarations dispose both presenters
            // after Application.Run returns.
            using var mainP   = new MainPresenter(Views.CreateMainView(), messenger, settings, aggregator);
            using var notifyP = new NotifyPresenter(Views.CreateNotifyView(), new NotifyQueue(), settings, aggregator);

            // Runs the message loop without a main form.
            Application.Run();
        }
        catch (Exception err) { Logger.Error(type, err); }
    }

    /* --------------------------------------------------------------------- */
    ///
    /// NotifyInstall
    ///
    /// <summary>
    /// Reports the installation and updates the last checked time.
    /// </summary>
    ///
    /// <param name="settings">Application settings.</param>
    ///
    /* --------------------------------------------------------------------- */
    private static void NotifyInstall(SettingsFolder settings)
    {
        var uri     = ContentUri.GetUpdateMessageUri();
        var version = settings.Version;
        var query   = UpdateOperator.GetInstallQuery(version);
        var request = UpdateOperator.GetUpdateMessageAsync(HttpClientFactory.Create(), uri, version, query);
        // Waits at most ten seconds and ignores the response. Wait returns false on timeout and
        // execution continues. A faulted request throws into Main's catch, and the save below is
        // then skipped.
        request.Wait(TimeSpan.FromSeconds(10));

        // Saves a new RemoteSettings with only LastChecked set. UpdateMonitor.Start later uses
        // that time to delay the first update check.
        settings.Save(new RemoteSettings { LastChecked = DateTime.Now });
        Logger.Info(typeof(Program), $"Install {DateTime.Now}");
    }

    #endregion
}
