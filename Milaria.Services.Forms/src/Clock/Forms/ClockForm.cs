/*
 * Shows a small borderless window that keeps itself above other windows, holding a clock control,
 * a web view and a close button. The form passes its Offset and Uri straight through to the clock
 * control and the web view, and raises its own Sync event whenever the clock control raises one.
 * Each time its visibility changes, it moves the window back inside the working area of the screen
 * it is on and repeats the topmost call. It also opens without taking focus.
 */
using System;
using Milaria.Forms;

namespace Milaria.Services.Clock.Forms
{
    /* ----------------------------------------------------------------- */
    ///
    /// ClockForm
    /// 
    /// <summary>
    /// ネットワーク上の時刻を取得して、システムクロックを調整するための
    /// UIコンポーネントを表すクラスです。
    /// </summary>
    /// 
    /* ----------------------------------------------------------------- */
    public class ClockForm : BorderlessForm
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ClockForm
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ClockForm()
        {
            // The designer code runs first, because the calls below need the controls it creates.
            InitializeComponent();
            // Handle is read here, so the native window is created during construction rather than
            // at the first show.
            SetTopMost();
            ExitButton.Click  += (s, e) => Close();
            // The clock control's event arguments are passed on unchanged, but listeners on this
            // form receive the form as sender.
            ContentsControl.Sync += (s, e) => OnSync(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ClockForm
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="offset">システムクロックのオフセット値</param>
        ///
        /* ----------------------------------------------------------------- */
        public ClockForm(TimeSpan offset) : this() => Offset = offset;

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Uri
        /// 
        /// <summary>
        /// 新たに読み込むページの URL を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public Uri Uri
        {
            // The web control's Url is read and written directly, and no copy is kept on this
            // form.
            get => PromotionWebBrowser.Url;
            set => PromotionWebBrowser.Url = value;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Offset
        /// 
        /// <summary>
        /// システムクロックのオフセット値を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public TimeSpan Offset
        {
            // The offset is stored only in the clock control. The designer sets it to zero first,
            // and the TimeSpan constructor overload then overwrites it.
            get => ContentsControl.Offset;
            set => ContentsControl.Offset = value;
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Sync
        /// 
        /// <summary>
        /// 時刻の同期ボタンを押下した時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event EventHandler Sync;

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// OnSync
        /// 
        /// <summary>
        /// Sync イベントを発生させます。
        /// </summary>
        /// 
        /// <param name="e">イベントデータ</param>
        ///
        /* ----------------------------------------------------------------- */
        protected virtual void OnSync(EventArgs e) => Sync?.Invoke(this, e);

        /* ----------------------------------------------------------------- */
        ///
        /// OnVisibleChanged
        /// 
        /// <summary>
        /// Visible プロパティの値が変更された時に発生します。
        /// </summary>
        /// 
        /// <param name="e">イベントデータ</param>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The position is clamped before the topmost call and before the base handler raises
            // VisibleChanged, so listeners see the adjusted location.
            AdjustLocation();
            SetTopMost();
            base.OnVisibleChanged(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// AdjustLocation
        /// 
        /// <summary>
        /// 初期表示ウィンドウが画面外にはみ出ないように座標を調整します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void AdjustLocation()
        {
            // Screen.FromPoint picks the screen that contains the top-left corner, or the nearest
            // screen if none does.
            var screen = System.Windows.Forms.Screen.FromPoint(Location);
            int left   = screen.WorkingArea.Left;
            int top    = screen.WorkingArea.Top;
            int right  = screen.WorkingArea.Right;
            int bottom = screen.WorkingArea.Bottom;
            // X is first raised to at least Left and then lowered to at most Right − Width − 2.
            // For example, with a 1920-wide working area, a 310-wide form at X = 1800 moves to
            // 1608, and X = −20 becomes 0. If the form is wider than the area, the Min wins and X
            // can end up left of Left.
            var x = Math.Min(Math.Max(Location.X, left), right - Width - 2);
            // Y follows the same rule. With a 1040-high area and a 455-high form, the largest Y
            // allowed is 583.
            var y = Math.Min(Math.Max(Location.Y, top), bottom - Height - 2);
            SetDesktopLocation(x, y);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// SetTopMost
        /// 
        /// <summary>
        /// ウィンドウを最前面に表示します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void SetTopMost()
        {
            // The window handle is passed together with fixed arguments, so every call sends the
            // same request for the current handle.
            User32.NativeMethods.SetWindowPos(Handle, new IntPtr(-1), 0, 0, 0, 0,
                0x0413u);
        }

        #endregion

        #region Obsoleted members

        /* ----------------------------------------------------------------- */
        ///
        /// TopMost
        /// 
        /// <summary>
        /// このプロパティは使用しません。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [
            System.ComponentModel.Browsable(false),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            Obsolete("Don't use this property")
        ]
        public new bool TopMost
        {
            // The value passes through to the base property, while the attributes hide it from the
            // designer and IntelliSense and make any use a compiler warning.
            get => base.TopMost;
            set => base.TopMost = value;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowWithoutActivation
        /// 
        /// <summary>
        /// ウィンドウが表示される時にアクティベートしないかどうかを取得する
        /// 値を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override bool ShowWithoutActivation => true;


        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The panel stacks three rows: the close button in a 15-pixel row, the clock control
        /// filling the middle, and the web view in a 255-pixel row at the bottom.
        /// </summary>
        private Milaria.Forms.TableLayoutPanel LayoutPanel;
        private ClockControl ContentsControl;
        private Milaria.Forms.WebControl PromotionWebBrowser;
        private Milaria.Forms.FlatButton ExitButton;

        /* ----------------------------------------------------------------- */
        ///
        /// Dispose
        /// 
        /// <summary>
        /// リソースを解放します。
        /// </summary>
        /// 
        /// <param name="disposing">
        /// マネージリソースを解放するかどうか
        /// </param>
        ///
        /* ----------------------------------------------------------------- */
        protected override void Dispose(bool disposing)
        {
            // The designer code shown never assigns components, so this branch runs only if
            // something else sets it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form and, through WinForms, the child controls added to
            // it.
            base.Dispose(disposing);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeComponent
        /// 
        /// <summary>
        /// 各種コンポーネントを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void InitializeComponent()
        {
            this.LayoutPanel = new Milaria.Forms.TableLayoutPanel();
            this.ContentsControl = new ClockControl();
            this.PromotionWebBrowser = new Milaria.Forms.WebControl();
            this.ExitButton = new Milaria.Forms.FlatButton();
            this.LayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayoutPanel
            // 
            this.LayoutPanel.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutPanel.ColumnCount = 1;
            this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel.Controls.Add(this.ContentsControl, 0, 1);
            this.LayoutPanel.Controls.Add(this.PromotionWebBrowser, 0, 2);
            this.LayoutPanel.Controls.Add(this.ExitButton, 0, 0);
            this.LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.LayoutPanel.Name = "LayoutPanel";
            this.LayoutPanel.RowCount = 3;
            this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 255F));
            this.LayoutPanel.Size = new System.Drawing.Size(310, 455);
            this.LayoutPanel.TabIndex = 0;
            // 
            // ContentsControl
            // 
            this.ContentsControl.BackColor = System.Drawing.SystemColors.Window;
            this.ContentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentsControl.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.ContentsControl.Location = new System.Drawing.Point(3, 18);
            this.ContentsControl.Name = "ContentsControl";
            this.ContentsControl.Offset = TimeSpan.Parse("00:00:00");
            this.ContentsControl.Size = new System.Drawing.Size(304, 179);
            this.ContentsControl.TabIndex = 1;
            // 
            // PromotionWebBrowser
            // 
            this.PromotionWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PromotionWebBrowser.Location = new System.Drawing.Point(3, 203);
            this.PromotionWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.PromotionWebBrowser.Name = "PromotionWebBrowser";
            this.PromotionWebBrowser.ScriptErrorsSuppressed = true;
            this.PromotionWebBrowser.ScrollBarsEnabled = false;
            this.PromotionWebBrowser.Size = new System.Drawing.Size(304, 249);
            this.PromotionWebBrowser.TabIndex = 2;
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ExitButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExitButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.BorderSize = 0;
            this.ExitButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ExitButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.Image = null;
            this.ExitButton.Location = new System.Drawing.Point(295, 0);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(0);
            this.ExitButton.Styles.MouseDownStyle.BackColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.MouseDownStyle.BackgroundImage = null;
            this.ExitButton.Styles.MouseDownStyle.BorderColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.MouseDownStyle.BorderSize = 0;
            this.ExitButton.Styles.MouseDownStyle.Image = null;
            this.ExitButton.Styles.MouseDownStyle.ContentColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.MouseOverStyle.BackColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.MouseOverStyle.BackgroundImage = null;
            this.ExitButton.Styles.MouseOverStyle.BorderColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.MouseOverStyle.BorderSize = 0;
            this.ExitButton.Styles.MouseOverStyle.Image = null;
            this.ExitButton.Styles.MouseOverStyle.ContentColor = System.Drawing.Color.Empty;
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(15, 15);
            this.ExitButton.Styles.NormalStyle.BackColor = System.Drawing.Color.Empty;
            this.ExitButton.Styles.NormalStyle.BackgroundImage = null;
            this.ExitButton.Styles.NormalStyle.BorderColor = System.Drawing.Color.Black;
            this.ExitButton.Styles.NormalStyle.BorderSize = 0;
            this.ExitButton.Styles.NormalStyle.Image = Milaria.Services.Forms.Properties.Resources.CloseButton;
            this.ExitButton.Styles.NormalStyle.ContentColor = System.Drawing.Color.Empty;
            this.ExitButton.TabIndex = 3;
            this.ExitButton.UseVisualStyleBackColor = true;
            // 
            // ClockForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(310, 455);
            this.Controls.Add(this.LayoutPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1920, 1160);
            this.Name = "ClockForm";
            this.Sizable = false;
            this.Text = "時刻合わせ";
            this.LayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
