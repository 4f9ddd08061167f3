using System;
using Milaria.Forms;
using Milaria.Weather.Forms;

namespace Milaria.Widgets.App.Tasktray
{
    /* ---------------------------------------------------------------------- */
    ///
    /// ViewFactory
    ///
    /// <summary>
    /// Provides functionality to create instance associated with View.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class ViewFactory
    {
        /* ------------------------------------------------------------------ */
        ///
        /// CreateMainView
        ///
        /// <summary>
        /// Creates a new instance of the IMainView.
        /// </summary>
        ///
        /// <returns>IMainView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public virtual IMainView CreateMainView() => new MainForm();

        /* ------------------------------------------------------------------ */
        ///
        /// CreateNotifyView
        ///
        /// <summary>
        /// Creates a new instance of the INotifyView.
        /// </summary>
        ///
        /// <returns>INotifyView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public virtual INotifyView CreateNotifyView() => new NotifyForm();

        /* ------------------------------------------------------------------ */
        ///
        /// CreateNowcastView
        ///
        /// <summary>
        /// Creates a new instance of the INowcastView.
        /// </summary>
        ///
        /// <returns>INowcastView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public virtual INowcastView CreateNowcastView() => new NowcastForm();

        /* ------------------------------------------------------------------ */
        ///
        /// ShowWebBrowser
        ///
        /// <summary>
        /// Shows the web browser with the specified URI.
        /// </summary>
        ///
        /// <param name="uri">Navigation URI.</param>
        ///
        /* ------------------------------------------------------------------ */
        public virtual void ShowWebBrowser(Uri uri)
        {
            // Only absolute http or https addresses are handed to the shell; other schemes are
            // ignored.
            if (!uri.IsAbsoluteUri) return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
            System.Diagnostics.Process.Start(uri.AbsoluteUri);
        }
    }

    /* ---------------------------------------------------------------------- */
    ///
    /// Views
    ///
    /// <summary>
    /// Provides functionality to create instance of the view object.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public static class Views
    {
        /* ------------------------------------------------------------------ */
        ///
        /// Configure
        ///
        /// <summary>
        /// Sets the factory object to create view instances.
        /// </summary>
        ///
        /// <param name="factory">ViewFactory object.</param>
        ///
        /* ------------------------------------------------------------------ */
        public static void Configure(ViewFactory factory) => _factory = factory;

        /* ------------------------------------------------------------------ */
        ///
        /// CreateMainView
        ///
        /// <summary>
        /// Creates a new instance of the IMainView.
        /// </summary>
        ///
        /// <returns>IMainView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static IMainView CreateMainView() => _factory?.CreateMainView();

        /* ------------------------------------------------------------------ */
        ///
        /// CreateNotifyView
        ///
        /// <summary>
        /// Creates a new instance of the INotifyView.
        /// </summary>
        ///
        /// <returns>INotifyView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static INotifyView CreateNotifyView() => _factory?.CreateNotifyView();

        /* ------------------------------------------------------------------ */
        ///
        /// CreateNowcastView
        ///
        /// <summary>
        /// Creates a new instance of the INowcastView.
        /// </summary>
        ///
        /// <returns>INowcastView instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static INowcastView CreateNowcastView() => _factory?.CreateNowcastView();

        /* ------------------------------------------------------------------ */
        ///
        /// ShowWebBrowser
        ///
        /// <summary>
        /// Shows the web browser with the specified URI.
        /// </summary>
        ///
        /// <param name="uri">Navigation URI.</param>
        ///
        /* ------------------------------------------------------------------ */
        public static void ShowWebBrowser(Uri uri) => _factory?.ShowWebBrowser(uri);

        #region Fields
        /// <summary>
        /// Defaults to the standard factory; Configure can replace it, and a null factory turns
        /// every call into a no-op returning null.
        /// </summary>
        private static ViewFactory _factory = new ViewFactory();
        #endregion
    }
}
