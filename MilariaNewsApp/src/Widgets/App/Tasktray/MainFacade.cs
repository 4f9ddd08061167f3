using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Milaria;
using Milaria.Log;
using Milaria.Processes;
using Milaria.Widgets.Conversions;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MainFacade
    ///
    /// <summary>
    /// Provides functionality of the facade object for the main interface.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class MainFacade
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// MainFacade
        ///
        /// <summary>
        /// Initializes a new instance of the MainFacade class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="messenger">Messenger.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public MainFacade(IMessenger<string[]> messenger, SettingsFolder settings, IEventAggregator events)
        {
            EventAggregator = events;
            // GetEvents returns null for other aggregator types; those subscriptions are then
            // skipped silently.
            EventAggregator.GetEvents()?.Show.Subscribe(() => { Activate(); });
            EventAggregator.GetEvents()?.Execute.Subscribe(x => { Execute(x); });

            Settings  = settings;
            Messenger = messenger;

            // Arguments relayed from another instance are parsed into a Command and run like a
            // local one.
            Messenger.Subscribe(x => Execute(new Command(x)));
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Messenger
        ///
        /// <summary>
        /// Gets the messenger object.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public IMessenger<string[]> Messenger { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the settings.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public SettingsFolder Settings { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// EventAggregator
        ///
        /// <summary>
        /// Gets the event aggregator to publish and subscribe to objects.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public IEventAggregator EventAggregator { get; }

        /* ------------------------------------------------------------------ */
        ///
        /// Exited
        ///
        /// <summary>
        /// Gets or sets the action invoked when the process has exited.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Action<Process> Exited { get; set; }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Start
        ///
        /// <summary>
        /// Starts the main window.
        /// </summary>
        ///
        /// <param name="cmd">Command object.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Start(Command cmd = null)
        {
            // The old process's handler is removed, and the process released, so it no longer
            // reports an exit once it is replaced.
            if (_current != null) _current.Exited -= WhenExited;
            _current?.Dispose();

            var ps = new Process();
            ps.StartInfo.FileName = Settings.ExecutablePath;
            ps.StartInfo.Arguments = cmd?.ToString() ?? "";
            // Without this Process never raises Exited.
            ps.EnableRaisingEvents = true;
            ps.Exited += WhenExited;

            _current = ps;
            _current.Start();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Activate
        ///
        /// <summary>
        /// Activates or starts the main process.
        /// </summary>
        ///
        /// <param name="cmd">Command object.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Activate(Command cmd = null)
        {
            // A running process is brought forward and receives any command through the messenger;
            // otherwise a new one starts with the command as arguments.
            if (_current != null && !_current.HasExited)
            {
                _current.Activate();
                if (cmd != null) Messenger.Publish(cmd.ToArray());
            }
            else Start(cmd);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Execute
        ///
        /// <summary>
        /// Executes the specified command.
        /// </summary>
        ///
        /// <param name="cmd">Command value.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Execute(Command cmd)
        {
            // Unlisted command types are ignored.
            switch (cmd.Type)
            {
                case CommandType.Show:     Show(cmd);   break;
                case CommandType.Browse:   Browse(cmd); break;
                // Reset reloads settings and starts a new main process with no arguments.
                case CommandType.Reset:
                    Settings.Load();
                    Start();
                    break;
                case CommandType.Reload:
                    Settings.Load();
                    break;
            }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Kill
        ///
        /// <summary>
        /// Terminates the target process.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public void Kill()
        {
            // Kill only applies to a live process; Dispose and the reset to null run either way.
            if (_current != null && !_current.HasExited) _current.Kill();
            _current?.Dispose();
            _current = null;
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the main interface.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void Show(Command cmd)
        {
            // Show with no arguments always activates; with arguments it is ignored in App view
            // mode.
            if (cmd.Arguments.Count() <= 0) Activate();
            else if (Settings.Value.ViewMode != ViewMode.App) Activate(cmd);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Browse
        ///
        /// <summary>
        /// Opens the web browser with the specified URL.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void Browse(Command cmd)
        {
            // With ViewMode None the link is shown in the main window instead of a browser.
            if (Settings.Value.ViewMode == ViewMode.None)
            {
                Show(cmd);
                return;
            }

            try
            {
                // A null or invalid first argument throws here and is only logged.
                var url = new Uri(cmd.Arguments.FirstOrDefault());
                Views.ShowWebBrowser(url.With(Settings));
            }
            catch (Exception e) { this.LogWarn(e.ToString()); }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenExited
        ///
        /// <summary>
        /// Invokes when the target process has been exited.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenExited(object sender, EventArgs e)
        {
            // Sender is passed through as a Process; a null cast result reaches Exited as null.
            Exited?.Invoke(sender as Process);
        }

        #endregion

        #region Fields
        private Process _current;
        #endregion
    }
}
