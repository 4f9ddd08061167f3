using System;
using Milaria.Forms;
using Milaria.Forms.Controls;
using Process = System.Diagnostics.Process;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NewWindowBehavior
    ///
    /// <summary>
    /// Handles behavior when opening new window on the WebBrowser.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NewWindowBehavior : DisposableBase
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// NewWindowBehavior
        ///
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        ///
        /// <param name="src">WebControl object to be observed.</param>
        ///
        /* ------------------------------------------------------------------ */
        public NewWindowBehavior(WebControl src) :
            this(src, null) { }

        /* ------------------------------------------------------------------ */
        ///
        /// NewWindowBehavior
        ///
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        ///
        /// <param name="src">WebControl object to be observed.</param>
        /// <param name="dest">MainWindow object to open new URL</param>
        ///
        /* ------------------------------------------------------------------ */
        public NewWindowBehavior(WebControl src, MainWindow dest)
        {
            // new Uri throws on a relative or malformed address, so all the work runs inside
            // Logger.Try rather than inside the browser's event dispatch.
            EventHandler<NavigatingEventArgs> handler = (s, e) => Logger.Try(() =>
            {
                // Cancel comes first so the embedded browser never opens its own window, even when
                // building the Uri below throws.
                e.Cancel = true;
                // With a destination window, every scheme is passed on, and MainWindow.Navigate
                // decides whether it is shown inside or sent to the system browser.
                if (dest != null) dest.Navigate(new Uri(e.Url));
                else
                {
                    var uri = new Uri(e.Url);
                    // Only absolute http or https addresses reach Process.Start; any other scheme
                    // is dropped rather than handed to whatever shell handler is registered for
                    // it.
                    if (IsWebUri(uri)) Process.Start(uri.AbsoluteUri);
                }
            });

            src.BeforeNewWindow += handler;
            // The unsubscribe action is kept so that Dispose detaches the handler from src.
            _subscriber.Add(Disposable.Create(() => src.BeforeNewWindow -= handler));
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
            // Only explicit disposal detaches the handler; the finalizer path does nothing.
            if (!disposing) return;
            foreach (var s in _subscriber) s.Dispose();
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
            src.IsAbsoluteUri &&
            (src.Scheme == Uri.UriSchemeHttp || src.Scheme == Uri.UriSchemeHttps);

        #endregion

        #region Fields
        private readonly System.Collections.Generic.List<IDisposable> _subscriber = new System.Collections.Generic.List<IDisposable>();
        #endregion
    }
}
