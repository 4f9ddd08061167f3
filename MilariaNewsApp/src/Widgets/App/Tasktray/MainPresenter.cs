using System;
using System.Diagnostics;
using System.Reflection;
using Milaria;
using Milaria.Forms;
using Milaria.Log;
using Milaria.Processes;
using Milaria.Widgets.Views;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// Provides functionality of the presenter object for the main window.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class MainPresenter : PresenterBase<IMainView, MainFacade, SettingsFolder>
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class with the
        /// specified settings.
        /// </summary>
        ///
        /// <param name="view">View instance.</param>
        /// <param name="messenger">Messenger.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public MainPresenter(IMainView view, IMessenger<string[]> messenger,
            SettingsFolder settings, EventAggregator events) :
            base(view,
                new MainFacade(messenger, settings, events),
                settings, events)
        {
            // Hooks are set up before Model.Start so an early exit is not missed.
            View.EventAggregator = EventAggregator;
            EventAggregator.GetEvents()?.Exit.Subscribe(WhenExit);
            // Exited must be set before Start, or the first process's exit would go unreported.
            Model.Exited = WhenChildExited;
            Model.Start();
        }

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenExit
        ///
        /// <summary>
        /// Invokes when the exit operation has been requested.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenExit()
        {
            // The child is killed first so it does not outlive the tray program.
            Model.Kill();
            Sync(() => Milaria.Widgets.Views.Operations.Exit(View, ExitCode.Success));
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenChildExited
        ///
        /// <summary>
        /// Invokes when the child process has been exited.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenChildExited(Process child)
        {
            // Success means the main window closed to the tray; Exit is a deliberate quit;
            // anything else is logged.
            switch (child?.ExitCode)
            {
                case (int)ExitCode.Success: WhenNotify(); break;
                case (int)ExitCode.Exit: break;
                default:
                    this.LogWarn($"Exit:{child.ExitCode}\t" +
                                $"ViewMode:{Settings.Value.ViewMode}");
                    break;
            }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNotify
        ///
        /// <summary>
        /// Invokes when returned to the tasktray.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNotify() => EventAggregator?.GetEvents()?.Notify.Publish(new NotifyItem
        {
            Priority = NotifyPriority.High,
            Title = Properties.Resources.TitleDefault,
            Description = Properties.Resources.MessageMinimize,
            InitialDelay = TimeSpan.FromMilliseconds(200),
            DisplayTime = TimeSpan.FromSeconds(20),
        });

        #endregion
    }
}
