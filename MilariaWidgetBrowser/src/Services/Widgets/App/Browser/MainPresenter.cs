/*
 * Connects the main window to the settings, the command messenger and the shared aggregator, and
 * builds the side-menu and web presenters beneath it. Settings are loaded and autosaved from
 * construction onward. Window moves and resizes write location and size back only while the window
 * is visible and in the normal state. Argument lists arriving from the view or the messenger
 * become Command objects executed through CommandOperator. Aggregator events restore the window
 * position on load, save and restart when switching to mini mode, open the settings view and
 * browse to the logo link.
 */
using Milaria.FileSystem;
using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// Provides functionality for MainView.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class MainPresenter : PresenterBase<IMainView, IMessenger<IEnumerable<string>>, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class.
        /// </summary>
        /// 
        /// <param name="view">View object.</param>
        /// <param name="model">Messenger object.</param>
        /// <param name="settings">Settings information.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public MainPresenter(IMainView view,
            IMessenger<IEnumerable<string>> model,
            SettingsFolder                 settings,
            EventAggregator                events
        ) : base(view, model, settings, events) {
            // Settings are loaded before AutoSave is switched on and before anything reads them.
            // WhenLoad later copies Location and Size from these loaded values.
            Settings.Load();
            Settings.AutoSave = true;

            // A chained assignment gives the view and its caption the same aggregator instance.
            View.Aggregator = View.Caption.Aggregator = Aggregator;
            View.Move   += (s, e) => WhenMove();
            View.Resize += (s, e) => WhenResize();
            // Arguments reach WhenReceived by two routes, the view's Received event and the
            // messenger subscription below, and both are handled the same way.
            View.Received += (s, e) => WhenReceived(e.Value);
            Model.Subscribe(WhenReceived);

            // The null-conditional operator skips a subscription when GetEvents yields null, so
            // such a setup runs without those handlers.
            Aggregator.GetEvents()?.Load.Subscribe(WhenLoad);
            Aggregator.GetEvents()?.ViewMode.Subscribe(WhenCompact);
            Aggregator.GetEvents()?.Settings.Subscribe(WhenSettings);
            Aggregator.GetEvents()?.Logo.Subscribe(WhenLogo);

            // The child presenters are not kept in fields, and nothing in this class disposes
            // them.
            new SideMenuPresenter(Views.CreateMenuView(View), settings, events);
            new WebPresenter(Views.CreateWebView(View), settings, events);
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// Invoked when the window is loaded.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLoad()
        {
            // Location is restored before Size, both taken from the settings loaded in the
            // constructor.
            View.Location = Settings.Value.Location;
            View.Size = Settings.Value.Size;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenMove
        ///
        /// <summary>
        /// Invoked when the window is moved.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenMove()
        {
            // Moves are ignored while the window is hidden, minimized or maximized, so the stored
            // location is always a normal-state position.
            if (!View.Visible || View.WindowState != FormWindowState.Normal) return;
            Settings.Value.Location = View.Location;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenResize
        ///
        /// <summary>
        /// Invoked when the window is resized.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenResize()
        {
            // ViewMode is recorded on every resize, before the state check. The size itself is
            // saved only in the normal, visible state.
            Settings.Value.ViewMode = View.ViewMode;
            if (!View.Visible || View.WindowState != FormWindowState.Normal) return;
            Settings.Value.Size = View.Size;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenReceived
        ///
        /// <summary>
        /// Invoked when new argument is received.
        /// </summary>
        /// 
        /// <param name="args">Arguments.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(IEnumerable<string> args) =>
            new Command(args).Execute(Settings, Aggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// WhenCompact
        ///
        /// <summary>
        /// Invoked when entering the mini mode.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenCompact()
        {
            // AutoSave is turned off so that changing ViewMode does not trigger its own save. The
            // one explicit Save then writes Mini before the window closes with ExitCode.Restart.
            Settings.AutoSave = false;
            Settings.Value.ViewMode = ViewMode.Mini;
            Settings.Save();
            Sync(() => View.Close(ExitCode.Restart));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSettings
        ///
        /// <summary>
        /// Invoked when entering the settings view.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenSettings() => Views.ShowSettings(Settings, Aggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLogo
        ///
        /// <summary>
        /// Invoked when clicking the logo image.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLogo()
        {
            // The logo URI is extended with the settings and published on Browse, where
            // WebPresenter.WhenBrowse either navigates to it or opens it in a separate web view.
            var logo = ContentType.Logo.ToUri();
            var dest = logo.With(Settings);
            Aggregator.GetEvents()?.Browse.Publish(dest);
        }

        #endregion
    }
}
