// Stand-in for the maker's Windows Forms library (namespace Milaria.Forms): styled buttons,
// double-buffered panels, the caption bar, and the settings and version panels.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Milaria.Forms
{
    /// <summary>How a button looks in one state.</summary>
    public class ButtonStyle
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Image BackgroundImage { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderSize { get; set; } = -1;
        public Color ContentColor { get; set; } = Color.Empty;
        public Image Image { get; set; }
    }

    public class ButtonStyles
    {
        public ButtonStyle NormalStyle { get; } = new ButtonStyle();
        public ButtonStyle CheckedStyle { get; } = new ButtonStyle();
        public ButtonStyle MouseOverStyle { get; } = new ButtonStyle();
        public ButtonStyle MouseDownStyle { get; } = new ButtonStyle();
    }

    /// <summary>Applies a button's styles for its state.</summary>
    internal static class ButtonPainter
    {
        public static void Apply(ButtonBase src, ButtonStyles styles, bool check, bool over, bool down)
        {
            var layers = new[] { styles.NormalStyle, check ? styles.CheckedStyle : null,
                                 over ? styles.MouseOverStyle : null, down ? styles.MouseDownStyle : null };
            T Pick<T>(Func<ButtonStyle, T> get, Func<T, bool> has, T fallback) =>
                layers.Where(x => x != null).Select(get).Where(has).DefaultIfEmpty(fallback).Last();

            src.FlatStyle = FlatStyle.Flat;
            src.BackColor = Pick(x => x.BackColor, c => !c.IsEmpty, Color.Transparent);
            src.ForeColor = Pick(x => x.ContentColor, c => !c.IsEmpty, SystemColors.ControlText);
            src.Image = Pick(x => x.Image, i => i != null, null);
            src.BackgroundImage = Pick(x => x.BackgroundImage, i => i != null, null);
            var border = Pick(x => x.BorderColor, c => !c.IsEmpty, Color.Empty);
            if (!border.IsEmpty) src.FlatAppearance.BorderColor = border;
            src.FlatAppearance.BorderSize = Math.Max(0, Pick(x => x.BorderSize, n => n >= 0, 0));
        }
    }

    /// <summary>A flat button drawn with its Styles; Content is its text.</summary>
    public class FlatButton : Button
    {
        public FlatButton() { FlatStyle = FlatStyle.Flat; }

        public string Content { get => Text; set => Text = value; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonStyles Styles { get; } = new ButtonStyles();

        protected override void OnCreateControl() { base.OnCreateControl(); Update(false, false); }
        protected override void OnMouseEnter(EventArgs e) { Update(true, false); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { Update(false, false); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { Update(true, true); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { Update(true, false); base.OnMouseUp(e); }

        private void Update(bool over, bool down) => ButtonPainter.Apply(this, Styles, false, over, down);
    }

    /// <summary>A radio button shown as a flat button; the checked one uses CheckedStyle.</summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public RadioButton() { Appearance = Appearance.Button; FlatStyle = FlatStyle.Flat; }

        public string Content { get => Text; set => Text = value; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonStyles Styles { get; } = new ButtonStyles();

        protected override void OnCreateControl() { base.OnCreateControl(); Update(false, false); }
        protected override void OnCheckedChanged(EventArgs e) { Update(false, false); base.OnCheckedChanged(e); }
        protected override void OnMouseEnter(EventArgs e) { Update(true, false); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { Update(false, false); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { Update(true, true); base.OnMouseDown(e); }

        private void Update(bool over, bool down) => ButtonPainter.Apply(this, Styles, Checked, over, down);
    }

    public class TableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        public TableLayoutPanel() { DoubleBuffered = true; }
    }

    public class FlowLayoutPanel : System.Windows.Forms.FlowLayoutPanel
    {
        public FlowLayoutPanel() { DoubleBuffered = true; }
    }

    public class Panel : System.Windows.Forms.Panel
    {
        public Panel() { DoubleBuffered = true; }
    }

    /// <summary>A user control that carries the program's aggregator.</summary>
    public class ControlBase : UserControl, IControl
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAggregator Aggregator { get; set; }
    }

    /// <summary>
    /// The title bar of a BorderlessForm: drags the form, and its close, maximize and minimize
    /// controls act on the form.
    /// </summary>
    public class CaptionControl : ControlBase
    {
        public bool Active { get; set; }
        public bool CloseBox { get; set; } = true;
        public bool MaximizeBox { get; set; } = true;
        public bool MinimizeBox { get; set; } = true;

        public FormWindowState WindowState
        {
            get => Form?.WindowState ?? _state;
            set { _state = value; if (Form != null) Form.WindowState = value; }
        }

        public Control CloseControl { get => _close; set => Hook(ref _close, value, () => Form?.Close()); }

        public Control MaximizeControl
        {
            get => _maximize;
            set => Hook(ref _maximize, value, () => WindowState =
                WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized);
        }

        public Control MinimizeControl { get => _minimize; set => Hook(ref _minimize, value, () => WindowState = FormWindowState.Minimized); }

        protected virtual void OnActivated(EventArgs e) => Active = true;
        protected virtual void OnDeactivate(EventArgs e) => Active = false;
        protected virtual void OnMaximized(EventArgs e) { }
        protected virtual void OnNormalized(EventArgs e) { }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_close != null) _close.Visible = CloseBox;
            if (_maximize != null) _maximize.Visible = MaximizeBox;
            if (_minimize != null) _minimize.Visible = MinimizeBox;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            var form = FindForm();
            if (form == null || form == _form) return;
            _form = form;
            form.Activated  += (s, ev) => OnActivated(ev);
            form.Deactivate += (s, ev) => OnDeactivate(ev);
            form.Resize     += (s, ev) =>
            {
                if (form.WindowState == _last) return;
                _last = form.WindowState;
                if (_last == FormWindowState.Maximized) OnMaximized(ev);
                else if (_last != FormWindowState.Minimized) OnNormalized(ev);
            };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) _drag = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left || Form == null || WindowState != FormWindowState.Normal) return;
            Form.Location = new Point(Form.Left + e.X - _drag.X, Form.Top + e.Y - _drag.Y);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (MaximizeBox) WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        private Form Form => _form ?? FindForm();

        private void Hook(ref Control field, Control value, Action action)
        {
            field = value;
            value.Click += (s, e) => action();
        }

        private Form _form;
        private Control _close, _maximize, _minimize;
        private FormWindowState _state = FormWindowState.Normal, _last = FormWindowState.Normal;
        private Point _drag;
    }

    /// <summary>
    /// Holds a settings dialog's pages and runs its OK, Cancel and Apply buttons; Apply is
    /// enabled once a value has changed.
    /// </summary>
    public class SettingsControl : ControlBase
    {
        public Button OKButton { get => _ok; set { _ok = value; value.Click += (s, e) => { RaiseApply(); Close(DialogResult.OK); }; } }

        public Button CancelButton { get => _cancel; set { _cancel = value; value.Click += (s, e) => { Cancel?.Invoke(this, EventArgs.Empty); Close(DialogResult.Cancel); }; } }

        public Button ApplyButton { get => _apply; set { _apply = value; value.Click += (s, e) => RaiseApply(); } }

        public event EventHandler Apply;

        public event EventHandler Cancel;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Watch(this);
        }

        private void RaiseApply()
        {
            FindForm()?.ValidateChildren();
            Apply?.Invoke(this, EventArgs.Empty);
            if (_apply != null) _apply.Enabled = false;
        }

        private void Changed(object sender, EventArgs e) { if (_apply != null) _apply.Enabled = true; }

        private void Watch(Control src)
        {
            foreach (Control c in src.Controls)
            {
                if (c is CheckBox cb) cb.CheckedChanged += Changed;
                else if (c is ComboBox co) co.SelectionChangeCommitted += Changed;
                else if (c is NumericUpDown nu) nu.ValueChanged += Changed;
                else if (c is TextBoxBase tb) tb.TextChanged += Changed;
                Watch(c);
            }
        }

        private void Close(DialogResult result)
        {
            var form = FindForm();
            if (form == null) return;
            form.DialogResult = result;
            form.Close();
        }

        private Button _ok, _cancel, _apply;
    }

    /// <summary>Shows a product's logo, name, version, description and web address.</summary>
    public class VersionControl : ControlBase
    {
        public VersionControl()
        {
            _image = new PictureBox { Dock = DockStyle.Top, Height = 80, SizeMode = PictureBoxSizeMode.CenterImage };
            _product = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
            _version = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
            _description = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
            _link = new LinkLabel { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
            _link.LinkClicked += (s, e) => { if (Uri != null) Process.Start(Uri.ToString()); };
            Controls.AddRange(new Control[] { _link, _description, _version, _product, _image });
        }

        public string Product { get => _product.Text; set => _product.Text = value; }
        public string Version { get => _version.Text; set => _version.Text = value; }
        public string Description { get => _description.Text; set => _description.Text = value; }
        public Image Image { get => _image.Image; set => _image.Image = value; }
        public Uri Uri { get => _uri; set { _uri = value; _link.Text = value?.ToString(); } }

        private readonly PictureBox _image;
        private readonly Label _product, _version, _description;
        private readonly LinkLabel _link;
        private Uri _uri;
    }
}
