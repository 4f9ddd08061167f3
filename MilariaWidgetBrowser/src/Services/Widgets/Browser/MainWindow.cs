using System;
using System.Drawing;
using Milaria.Forms;
using Milaria.Forms.Behaviors;
using Milaria.Forms.Controls;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MainWindow
    ///
    /// <summary>
    /// Represents a window to display content.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public partial class MainWindow : Window
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// MainWindow
        ///
        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public MainWindow()
        {
            InitializeComponent();
            // New windows from the menu go to this window. New windows from the content browser go
            // to the system browser, and only for http or https.
            Behaviors.Add(new NewWindowBehavior(MenuBrowser, this));
            Behaviors.Add(new NewWindowBehavior(MainBrowser));
        }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Navigate
        ///
        /// <summary>
        /// Moves to the specified uri.
        /// </summary>
        ///
        /// <param name="src">URI to move to.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Navigate(Uri src)
        {
            // Panel2Collapsed is bound to MenuOnly. While the content panel is collapsed, web
            // addresses open in the system browser, and other schemes are dropped.
            if (!RootPanel.Panel2Collapsed) MainBrowser.Start(src);
            else if (IsWebUri(src)) System.Diagnostics.Process.Start(src.AbsoluteUri);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// IsWebUri
        ///
        /// <summary>
        /// Determines whether the specified URI uses the HTTP or HTTPS scheme.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private static bool IsWebUri(Uri src) =>
            src != null && src.IsAbsoluteUri &&
            (src.Scheme == Uri.UriSchemeHttp || src.Scheme == Uri.UriSchemeHttps);

        #endregion

        #region Events

        /* ------------------------------------------------------------------ */
        ///
        /// OnBind
        ///
        /// <summary>
        /// Occurs when the presenter has been bound.
        /// </summary>
        ///
        /// <param name="src">Presenter object.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void OnBind(IBindable src)
        {
            base.OnBind(src);

            // Only a MainPresenter supplies bounds, menu and navigation; any other presenter gets
            // just the base binding.
            if (!(src is MainPresenter p)) return;

            // The stored bounds are applied before ResizeBehavior is added, so these assignments
            // are not reported back. StartPosition is Manual, so Location is honoured.
            Location = p.Location;
            Size     = p.Size;
            // The data source is set after Size, so the Panel2Collapsed binding reads MenuOnly for
            // the restored width.
            MainBindingSource.DataSource = p;

            Behaviors.Add(p.Subscribe<Uri>(Navigate));
            Behaviors.Add(new ActivateBehavior(this, p));
            // Content navigation waits until the window is shown, while the menu starts loading at
            // once.
            Behaviors.Add(new ShownEventBehavior(this, p.Navigate));
            Behaviors.Add(new ResizeBehavior(this, p.Update));
            Behaviors.Add(new DialogBehavior(p));

            MenuBrowser.Start(p.Menu);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// OnShown
        ///
        /// <summary>
        /// Raises the Shown event.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Setting TopMost on and then off raises the window above others without leaving it
            // always on top.
            Activate();
            TopMost = true;
            TopMost = false;
        }

        #endregion

        #region Implementations

        /* ------------------------------------------------------------------ */
        ///
        /// Dispose
        ///
        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally
        /// releases the managed resources.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.
        /// </param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
