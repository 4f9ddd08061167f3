using System;
using Milaria;
using Milaria.Forms;
using Milaria.Weather.Forms;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NowcastPresenter
    ///
    /// <summary>
    /// Provides functionality of the presenter object for the nowcast view.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NowcastPresenter : PresenterBase<INowcastView>
    {
        #region Constructor

        /* ------------------------------------------------------------------ */
        ///
        /// NowcastPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the NowcastPresenter class
        /// with the specified arguments.
        /// </summary>
        ///
        /// <param name="view">View instance.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NowcastPresenter(INowcastView view, IEventAggregator events) : base(view, events)
        {
            View.Navigating += WhenNavigating;
            View.NewWindow += WhenNewWindow;
            // The view closes itself when its display time ends.
            View.Completed += (s, e) => View.Close();
        }

        #endregion

        #region Event handlers

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNavigating
        ///
        /// <summary>
        /// Invokes when a new URL is about to be loaded.
        /// </summary>
        ///
        /// <param name="s"> Sender object.</param>
        /// <param name="e"> Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNavigating(object s, NavigatingEventArgs e)
        {
            var uri = new Uri(e.Url);
            // Only cmd links are intercepted; others navigate normally.
            if (uri.Scheme != "cmd") return;

            // Any cmd link opens the weather settings page, whatever its path.
            var cmd = new Command(CommandType.Show, new[] { "settings", "weather" });
            EventAggregator.GetEvents().Execute.Publish(cmd);
            e.Cancel = true;
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenNewWindow
        ///
        /// <summary>
        /// Invokes when a new window is to be opened.
        /// </summary>
        ///
        /// <param name="s"> Sender object.</param>
        /// <param name="e"> Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenNewWindow(object s, NavigatingEventArgs e)
        {
            // Links meant for a new window go out as commands; the pop-up is hidden instead of
            // opening one.
            var uri  = new Uri(e.Url);
            EventAggregator.GetEvents().Execute.Publish(new Command(uri));
            e.Cancel = true;
            View.Visible = false;
        }

        #endregion
    }
}
