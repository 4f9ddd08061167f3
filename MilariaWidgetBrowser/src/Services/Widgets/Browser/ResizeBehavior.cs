using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Milaria;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// ResizeBehavior
    ///
    /// <summary>
    /// Represents the behavior when the Form has been resized.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class ResizeBehavior : DisposableBase
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// ResizeBehavior
        ///
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        ///
        /// <param name="view">Form view.</param>
        /// <param name="callback">Action to be invoked when is resized.</param>
        ///
        /* ------------------------------------------------------------------ */
        public ResizeBehavior(Form view, Action<Point, Size> callback)
        {
            // Bounds are reported only while the form is visible and in the Normal state. A
            // minimized form sits at a placeholder position and a maximized one fills the screen,
            // and neither may overwrite the remembered bounds.
            EventHandler handler = (s, e) =>
            {
                var normal = view.WindowState == FormWindowState.Normal;
                if (view.Visible && normal) callback(view.Location, view.Size);
            };

            // One handler serves both events, so moving and resizing each report the full location
            // and size pair.
            view.Resize += handler;
            view.Move += handler;

            // Each subscription is paired with its removal, and Dispose runs them all.
            _subscriber.Add(Disposable.Create(() => view.Resize -= handler));
            _subscriber.Add(Disposable.Create(() => view.Move -= handler));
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
            if (!disposing) return;
            foreach (var s in _subscriber) s.Dispose();
        }

        #endregion

        #region Fields
        private readonly List<IDisposable> _subscriber = new List<IDisposable>();
        #endregion
    }
}
