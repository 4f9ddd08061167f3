using Milaria.Collections;
using Milaria.Generics.Extensions;
using Milaria.Services.Widgets.Ipc;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// Represents the presenter to notify the items of tasktray.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class MainPresenter : PresentableBase<MainFacade>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="src">Settings.</param>
        /// <param name="ipc">Message communicator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public MainPresenter(SettingFolder src, Messenger ipc)
            : this(src, ipc, SynchronizationContext.Current) { }

        /* ----------------------------------------------------------------- */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class with the
        /// specified arguments.
        /// </summary>
        /// 
        /// <param name="src">Settings.</param>
        /// <param name="context">Synchronization context.</param>
        /// <param name="ipc">Message communicator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public MainPresenter(SettingFolder src, Messenger ipc, SynchronizationContext context)
            : base(new MainFacade(src), new Aggregator(), context)
        {
            // A second instance publishes over IPC, and that request opens the home view in this
            // instance.
            Assets.Add(ipc.Subscribe(e => Open()));
            // Notices are posted through the aggregator so the view shows the balloon on the
            // synchronization context.
            Facade.Notify = e => Post(e);
            // A selected balloon opens its URL, tagged with the "notice" medium. If the value is
            // not a Uri, TryCast yields the default instead.
            Facade.Select = (e, _)
                          => Invoke(Facade.GetArguments(e.Value.TryCast<Uri>(), "notice"));
            // The monitors are reset only after Notify and Select are set, so the first notices
            // are not lost.
            Facade.Reset();
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Setup
        ///
        /// <summary>
        /// Setups the initial state.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Setup()
        {
            // When startup-minimize is set, the app stays in the tray only and the home view is
            // not opened.
            if (Facade.Minimize) return;
            Open();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Open
        ///
        /// <summary>
        /// Opens browser.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Open() => Invoke(Facade.GetArguments());

        /* ----------------------------------------------------------------- */
        ///
        /// Exit
        ///
        /// <summary>
        /// Exits the application.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Exit() => Send(new CloseMessage());

        /* ----------------------------------------------------------------- */
        ///
        /// Edit
        ///
        /// <summary>
        /// Shows the setting view.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Edit() => Send<SettingPresenter>(new SettingPresenter(
            Facade.GetSettings(), Facade.Reload
        ));

        /* ----------------------------------------------------------------- */
        ///
        /// Help
        ///
        /// <summary>
        /// Opens the default web browser with the URL of the help
        /// information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Help()
            => Invoke(Facade.GetArguments(ContentType.Help.ToUri()));

        /* ----------------------------------------------------------------- */
        // Invoke
        /* ----------------------------------------------------------------- */
        private void Invoke(IEnumerable<string> args) => Post(new ProcessMessage(args));

        #endregion
    }
}
