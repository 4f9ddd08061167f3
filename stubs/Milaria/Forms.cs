// Stand-in for the maker's Windows Forms library (namespace Milaria.Forms): view interfaces,
// presenters and the base forms that the project's views build on.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Milaria.Forms
{
    public interface IControl
    {
        IAggregator Aggregator { get; set; }
    }

    public interface IForm : IControl
    {
        Point Location { get; set; }
        Size Size { get; set; }
        bool Visible { get; set; }
        event EventHandler Load;
        event EventHandler Move;
        event EventHandler Resize;
        void Close();
    }

    public interface IDpiAwarable
    {
        double Dpi { get; set; }
        event ValueChangedEventHandler<double> DpiChanged;
    }

    /// <summary>
    /// Joins a view and a model. Sync runs an action on the thread that made the presenter (the
    /// UI thread), Async on a pool thread.
    /// </summary>
    public abstract class PresenterBase<TView, TModel> : IDisposable
    {
        protected PresenterBase(TView view, TModel model, IAggregator events)
        {
            View       = view;
            Model      = model;
            Aggregator = events;
            _context   = SynchronizationContext.Current;
            _thread    = Thread.CurrentThread.ManagedThreadId;
        }

        public TView View { get; }

        public TModel Model { get; }

        public IAggregator Aggregator { get; }

        public void Sync(Action action)
        {
            if (_context == null || Thread.CurrentThread.ManagedThreadId == _thread) action();
            else _context.Send(_ => action(), null);
        }

        public Task Async(Action action) => Task.Run(action);

        /// <summary>The presenters' using blocks end here; a presenter holds nothing to release.</summary>
        public void Dispose() { }

        private readonly SynchronizationContext _context;
        private readonly int _thread;
    }

    public abstract class PresenterBase<TView, TModel, TSettings> : PresenterBase<TView, TModel>
    {
        protected PresenterBase(TView view, TModel model, TSettings settings, IAggregator events) :
            base(view, model, events) { Settings = settings; }

        public TSettings Settings { get; }
    }

    /// <summary>A form with the standard Windows frame.</summary>
    public class StandardForm : Form, IForm
    {
        // The window exists from the start, so Close raises FormClosing even if it never showed.
        public StandardForm() { CreateHandle(); }

        public IAggregator Aggregator { get; set; }
    }

    /// <summary>
    /// A form without the Windows frame: a CaptionControl stands in for the title bar, keys may be
    /// bound to actions, and arguments passed on by another launch arrive as Received.
    /// </summary>
    public class BorderlessForm : Form, IForm
    {
        public BorderlessForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            // The window exists from the start, so other threads may Invoke on it before it shows.
            CreateHandle();
        }

        public IAggregator Aggregator { get; set; }

        public CaptionControl Caption { get; set; }

        /// <summary>Whether the user may resize the window.</summary>
        public bool Sizable { get; set; } = true;

        public IDictionary<Keys, Action> ShortcutKeys { get; } = new Dictionary<Keys, Action>();

        public event EnumerableEventHandler<string> Received;

        protected virtual void OnReceived(EnumerableEventArgs<string> e) => Received?.Invoke(this, e);

        public void DoShortcutKeys(Keys keys)
        {
            if (ShortcutKeys.TryGetValue(keys, out var action)) action();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ShortcutKeys.ContainsKey(keyData))
            {
                DoShortcutKeys(keyData);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>Moves the window back inside the working area of its screen.</summary>
        public void AdjustDesktopLocation()
        {
            var area = Screen.FromPoint(Location).WorkingArea;
            var x = Math.Max(Math.Min(Location.X, area.Right - Width), area.Left);
            var y = Math.Max(Math.Min(Location.Y, area.Bottom - Height), area.Top);
            SetLocation(new Point(x, y));
        }

        /// <summary>Places the window at the bottom right of the primary screen, where notices go.</summary>
        public void SwitchLocation()
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            SetLocation(new Point(area.Right - Width - 2, area.Bottom - Height - 2));
        }

        public void ResetLocation(Point location) => SetLocation(location);

        private void SetLocation(Point point)
        {
            if (InvokeRequired) Invoke(new Action(() => Location = point));
            else Location = point;
        }
    }
}

namespace Milaria.Forms.Controls
{
    public static class DpiExtension
    {
        /// <summary>Scales the control and its children from one DPI to another.</summary>
        public static void UpdateDpi(this Control src, double oldDpi, double newDpi)
        {
            if (oldDpi <= 0 || newDpi <= 0 || oldDpi == newDpi) return;
            var ratio = (float)(newDpi / oldDpi);
            src.Scale(new SizeF(ratio, ratio));
        }
    }
}
