using System;
using System.Windows.Forms;
using Milaria;
using Milaria.Settings;
using Milaria.Forms;
using Milaria.Clock.Forms;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// Views
    /// 
    /// <summary>
    /// Provides methods to create forms and controls used in this
    /// application.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public static class Views
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Configure
        /// 
        /// <summary>
        /// Configures the factory for creating forms and controls
        /// used in this application.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static void Configure(ViewFactory factory)
        {
            // Replaces the factory used by every later Create/Show call; passing null makes all of
            // them return null or do nothing.
            _factory = factory;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateMainView
        /// 
        /// <summary>
        /// Creates the main view.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static IMainView CreateMainView()
        {
            // Returns null when the factory has been set to null, so callers must check the
            // result.
            return _factory?.CreateMainView();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateMenuView
        /// 
        /// <summary>
        /// Creates the menu view.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static IMenuView CreateMenuView(IMainView hint)
        {
            // The hint is passed straight to the factory; null when the factory has been set to
            // null.
            return _factory?.CreateMenuView(hint);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateWebView
        /// 
        /// <summary>
        /// Creates the web view.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static IWebView CreateWebView(IMainView hint)
        {
            // Null when the factory has been set to null.
            return _factory?.CreateWebView(hint);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateClockView
        /// 
        /// <summary>
        /// Creates the clock view.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static IClockView CreateClockView(IMenuView hint)
        {
            // Takes a menu view rather than the main view as its hint; null when the factory has
            // been set to null.
            return _factory?.CreateClockView(hint);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowSettings
        /// 
        /// <summary>
        /// Shows the settings form.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static void ShowSettings(SettingsFolder settings, IEventAggregator events)
        {
            // Does nothing when the factory has been set to null.
            _factory?.ShowSettings(settings, events);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowWebBrowser
        /// 
        /// <summary>
        /// Shows the web browser.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static void ShowWebBrowser(Uri uri) => _factory?.ShowWebBrowser(uri);

        #endregion

        #region Fields
        /// <summary>
        /// Starts with a default factory so the Create methods work even if Configure is never
        /// called.
        /// </summary>
        private static ViewFactory _factory = new ViewFactory();
        #endregion
    }
}
