namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Log;
using Milaria.Services.Widgets.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;

/* ------------------------------------------------------------------------- */
///
/// MainPresenter
///
/// <summary>
/// Provides the logic that starts the reader, starts it again when it
/// asks for it, and exits the tasktray.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class MainPresenter : PresenterBase<IMainView, MainFacade, SettingsFolder>
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// Initializes a new instance of the MainPresenter class with the
    /// specfied arguments.
    /// </summary>
    ///
    /// <param name="view">View.</param>
    /// <param name="messenger">Messenger.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    public MainPresenter(IMainView view, IMessenger<IEnumerable<string>> messenger, SettingsFolder settings, EventAggregator events) :
        base(view, new MainFacade(messenger, settings, events), settings, events)
    {
        // The view needs the aggregator so tray clicks and menu items can raise Show and Exit.
        View.Aggregator = Aggregator;

        Aggregator.GetEvents()?.Exit.Subscribe(WhenExit);

        // The exit handler is set before the first start so an early crash still triggers a
        // restart.
        Model.Exited = WhenChildExited;
        if (!Settings.Value.MinimizeStartup) Model.Start();
    }

    #endregion

    #region Implementations

    /* --------------------------------------------------------------------- */
    ///
    /// WhenExit
    ///
    /// <summary>
    /// Invokes when the a exit message is received.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenExit()
    {
        Model.Kill();
        Sync(() => ViewOperator.Exit(View, ExitCode.Success));
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WhenChildExited
    ///
    /// <summary>
    /// Invokes when the child process is finished.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void WhenChildExited(Process child)
    {
        // Settings are reloaded because the child may have changed them, and a load failure is
        // only logged.
        this.LogWarn(() => Settings.Load());

        switch (child?.ExitCode)
        {
            case (int)ExitCode.Success: break;
            // Failure and Restart exits start the reader again; success exits do not, and any
            // other code is only logged.
            case (int)ExitCode.Failure:
            case (int)ExitCode.Restart: Model.Start(); break;
            default: this.LogWarn($"Exit:{child.ExitCode}\tViewMode:{Settings.Value.ViewMode}"); break;
        }
    }

    #endregion
}
