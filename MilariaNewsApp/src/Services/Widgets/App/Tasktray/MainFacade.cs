namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms.Processes;
using Milaria.Ipc;
using Milaria.Log;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/* ------------------------------------------------------------------------- */
///
/// MainFacade
///
/// <summary>
/// Provides the logic that manages the main process.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class MainFacade
{
    #region Fields
    private Process _current;
    #endregion

    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// MainFacade
    ///
    /// <summary>
    /// Initializes a new instance of the MainFacade class with the
    /// specified settings.
    /// </summary>
    ///
    /// <param name="messenger">Messenger.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public MainFacade(IMessenger<IEnumerable<string>> messenger, SettingsFolder settings, IAggregator events)
    {
        Aggregator = events;

        Aggregator.GetEvents()?.Show.Subscribe(() => Activate());
        Aggregator.GetEvents()?.Execute.Subscribe(x => Execute(x));

        Settings  = settings;
        Messenger = messenger;
        Messenger.Subscribe(x => Execute(new Command(x)));
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// Messenger
    ///
    /// <summary>
    /// Gets the messenger object.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public IMessenger<IEnumerable<string>> Messenger { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Settings
    ///
    /// <summary>
    /// Gets the application settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public SettingsFolder Settings { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Aggregator
    ///
    /// <summary>
    /// Gets the event aggregator.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public IAggregator Aggregator { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Exited
    ///
    /// <summary>
    /// Gets or sets the action when the child process is finished.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public Action<Process> Exited { get; set; }

    #endregion

    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Start
    ///
    /// <summary>
    /// Starts the specified process.
    /// </summary>
    ///
    /// <param name="cmd">Command.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Start(Command cmd = null)
    {
        // Unhooks and releases the old process so its exit does not fire Exited after it has been
        // replaced.
        if (_current != null) _current.Exited -= WhenExited;
        _current?.Dispose();

        var p = new global::System.Diagnostics.Process();
        p.StartInfo.FileName = Settings.ExecutablePath;
        // A null command formats as an empty string, so the child starts with no arguments.
        p.StartInfo.Arguments = $"{cmd}";
        // Without this the Exited event is never raised and the restart logic in MainPresenter
        // never runs.
        p.EnableRaisingEvents = true;
        p.Exited += WhenExited;

        _current = p;
        _current.Start();
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Activate
    ///
    /// <summary>
    /// Activates the current processing.
    /// </summary>
    ///
    /// <param name="cmd">Command.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Activate(Command cmd = null)
    {
        // A live window is brought forward and sent the command over the messenger; otherwise a
        // new process is started with the command as its arguments.
        if (_current != null && !_current.HasExited)
        {
            _current.Activate();
            if (cmd != null) Messenger.Publish(cmd.ToArray());
        }
        else Start(cmd);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Execute
    ///
    /// <summary>
    /// Executes the specified command.
    /// </summary>
    ///
    /// <param name="cmd">Command.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Execute(Command cmd)
    {
        // Command types other than Show and Browse are ignored.
        switch (cmd.Type)
        {
            case CommandType.Show:   Show(cmd); break;
            case CommandType.Browse: Browse(cmd); break;
        }
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Kill
    ///
    /// <summary>
    /// Kills the processing.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public void Kill()
    {
        // The exit handler is unhooked first, so a killed reader is not started again.
        if (_current != null) _current.Exited -= WhenExited;
        // HasExited is checked first because killing an exited process throws.
        if (_current != null && !_current.HasExited) _current.Kill();
        _current?.Dispose();
        _current = null;
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Show
    ///
    /// <summary>
    /// Shows the view.
    /// </summary>
    ///
    /// <param name="cmd">Command.</param>
    ///
    /* --------------------------------------------------------------------- */
    private void Show(Command cmd)
    {
        // With no arguments the window is just brought forward; with arguments it is not opened at
        // all in Toast mode.
        if (cmd.Arguments.Count() <= 0) Activate();
        else if (Settings.Value.ViewMode != ViewMode.Toast) Activate(cmd);
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Browse
    ///
    /// <summary>
    /// Opens the web browser.
    /// </summary>
    ///
    /// <param name="cmd">Command.</param>
    ///
    /* --------------------------------------------------------------------- */
    private void Browse(Command cmd)
    {
        // In Normal mode the link goes to the reader window; other modes open it in the browser
        // instead.
        if (Settings.Value.ViewMode == ViewMode.Normal) Show(cmd);
        else
        {
            // A bad or missing first argument throws while the URI is built or checked, and is
            // only logged.
            try { Views.ShowWebView(new Uri(cmd.Arguments.FirstOrDefault()).With(Settings, "notice")); }
            catch (Exception err) { this.LogWarn(err); }
        }
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenExited
    ///
    /// <summary>
    /// Invokes when the child process is finished.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenExited(object sender, EventArgs e)
    {
        Exited?.Invoke(sender as Process);
    }

    #endregion
}
