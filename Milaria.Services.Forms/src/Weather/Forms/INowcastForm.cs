using System;
using System.Drawing;
using Milaria.Forms;

namespace Milaria.Services.Weather.Forms
{
    /* --------------------------------------------------------------------- */
    ///
    /// INowcastForm
    ///
    /// <summary>
    /// The pop-up that shows a nowcast notice for its time, at the notice
    /// position or at a given point.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public interface INowcastForm : INotifyForm
    {
        bool IsBusy { get; }

        void Show(NotifyItem item);

        void Show(NotifyItem item, Point location);

        event EventHandler<NavigatingEventArgs> Navigating;

        event EventHandler<NavigatingEventArgs> NewWindow;
    }
}
