// Stand-in for the maker's notice library (namespace Milaria.Forms): notice items, their queue
// and the pop-up window that shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Milaria.Forms
{
    /// <summary>Higher values are shown first.</summary>
    public enum NotifyPriority { High = 0, Emergency = 1, Highest = 2 }

    /// <summary>The part of a notice window that the user clicked; None for the close button.</summary>
    public enum NotifyComponents { None, Title, Description, Image }

    /// <summary>How a notice window draws an item.</summary>
    public class NotifyStyle
    {
        public Image Image { get; set; }
        public Color ImageColor { get; set; }
        public Color TitleColor { get; set; }
        public Color DescriptionColor { get; set; }
    }

    public class NotifyItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public NotifyPriority Priority { get; set; }
        public TimeSpan InitialDelay { get; set; }
        public TimeSpan DisplayTime { get; set; }
        public bool IsDisabled { get; set; }
    }

    /// <summary>Notices waiting to be shown: the highest priority first, then in order of arrival.</summary>
    public class NotifyQueue : IEnumerable<NotifyItem>, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void Enqueue(NotifyItem item)
        {
            lock (_items) _items.Add(item);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>Takes the next item out; null when none waits.</summary>
        public NotifyItem Dequeue()
        {
            lock (_items)
            {
                var dest = _items.OrderByDescending(x => x.Priority).FirstOrDefault();
                if (dest != null) _items.Remove(dest);
                return dest;
            }
        }

        public void Clear(NotifyPriority priority)
        {
            lock (_items) _items.RemoveAll(x => x.Priority == priority);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<NotifyItem> GetEnumerator() { lock (_items) return _items.ToList().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private readonly List<NotifyItem> _items = new List<NotifyItem>();
    }

    public interface INotifyForm
    {
        NotifyItem Value { get; }
        void Show(NotifyItem item, NotifyStyle style);
        event ValueEventHandler<NotifyComponents> Selected;
        event EventHandler Completed;
    }

    /// <summary>
    /// A pop-up at the bottom right of the screen: shows an item after its InitialDelay for its
    /// DisplayTime. A click on its image, title or text raises Selected with that part, the close
    /// button raises Selected with None; Completed follows when it hides.
    /// </summary>
    public class NotifyForm : Form, INotifyForm
    {
        public NotifyForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar   = false;
            StartPosition   = FormStartPosition.Manual;
            TopMost         = true;
            Size            = new Size(320, 90);
            BackColor       = Color.White;

            _image = new PictureBox { Dock = DockStyle.Left, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage, Cursor = Cursors.Hand };
            _title = new Label { Dock = DockStyle.Top, Height = 22, Cursor = Cursors.Hand, Font = new Font(Font, FontStyle.Bold) };
            _text  = new Label { Dock = DockStyle.Fill, Cursor = Cursors.Hand };
            _close = new Button { Dock = DockStyle.Right, Width = 22, Text = "×", FlatStyle = FlatStyle.Flat };
            _close.FlatAppearance.BorderSize = 0;
            Controls.AddRange(new Control[] { _text, _title, _close, _image });

            _image.Click += (s, e) => Select(NotifyComponents.Image);
            _title.Click += (s, e) => Select(NotifyComponents.Title);
            _text.Click  += (s, e) => Select(NotifyComponents.Description);
            _close.Click += (s, e) => Select(NotifyComponents.None);

            _delay.Tick   += (s, e) => { _delay.Stop(); Appear(); };
            _display.Tick += (s, e) => { _display.Stop(); Complete(); };
        }

        public NotifyItem Value { get; private set; }

        public event ValueEventHandler<NotifyComponents> Selected;

        public event EventHandler Completed;

        protected override bool ShowWithoutActivation => true;

        public void Show(NotifyItem item, NotifyStyle style)
        {
            Value = item;
            _title.Text = item.Title;
            _text.Text  = item.Description;
            if (style != null)
            {
                _image.Image     = style.Image;
                _image.BackColor = style.ImageColor;
                _title.ForeColor = style.TitleColor;
                _text.ForeColor  = style.DescriptionColor;
            }
            if (item.InitialDelay > TimeSpan.Zero) Start(_delay, item.InitialDelay);
            else Appear();
        }

        /// <summary>What a click on a part of the window does.</summary>
        public void Select(NotifyComponents component)
        {
            if (Value == null) return;
            Selected?.Invoke(this, ValueEventArgs.Create(component));
            _delay.Stop();
            _display.Stop();
            Complete();
        }

        private void Appear()
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
            base.Show();
            Start(_display, Value.DisplayTime);
        }

        private void Complete()
        {
            Hide();
            Value.IsDisabled = true;
            Completed?.Invoke(this, EventArgs.Empty);
        }

        private static void Start(Timer timer, TimeSpan time)
        {
            timer.Interval = (int)Math.Max(1, Math.Min(time.TotalMilliseconds, int.MaxValue));
            timer.Start();
        }

        private readonly PictureBox _image;
        private readonly Label _title, _text;
        private readonly Button _close;
        private readonly Timer _delay = new Timer(), _display = new Timer();
    }
}
