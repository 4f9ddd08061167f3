/*
 * Builds a caption bar with a logo button on the left and close, maximize, minimize and compact
 * buttons flowing right to left. The close, maximize and minimize buttons are handed to the base
 * CaptionControl. The logo and compact buttons publish events through the aggregator. The bar's
 * background colour switches between its created colour and SystemColors.Window as the window
 * activates and deactivates. The maximize button's image and tooltip swap between maximize and
 * normalize as the window state changes.
 */
namespace Milaria.Services.Widgets.App.Browser
{
    using System;
    using System.Windows.Forms;
    using Milaria.Forms;

    /* --------------------------------------------------------------------- */
    ///
    /// CustomCaptionControl
    /// 
    /// <summary>
    /// カスタムに編集されたキャプションコントロールのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class CustomCaptionControl : CaptionControl
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// CustomCaptionControl
        /// 
        /// <summary>
        /// 既定の設定でオブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public CustomCaptionControl()
        {
            // The button fields are null until InitializeComponent runs, so it must come before
            // the assignments and handlers below.
            InitializeComponent();

            // These assignments let the base class treat these buttons as the window's maximize,
            // minimize and close controls.
            MaximizeControl = MaximizeButton;
            MinimizeControl = MinimizeButton;
            CloseControl    = ExitButton;
            // If GetEvents returns null for the current Aggregator, the ?. operator turns a click
            // into a no-op instead of throwing.
            LogoButton.Click += (s, e) => EventAggregatorConverter.GetEvents(Aggregator)?.Logo.Publish();
			CompactButton.Click += (s, e) => EventAggregatorConverter.GetEvents(Aggregator)?.ViewMode.Publish();
        }

        #endregion

        #region Override methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnCreateControl
        /// 
        /// <summary>
        /// コントロールが作成された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

			// The background colour at creation is captured once here and restored in OnActivated.
			_color = BackColor;

			// Delays are in milliseconds: 0.5 s before the first tip, 1 s between tips, and 10 s
			// on screen. ShowAlways shows tips even when the form is inactive.
			_tips.InitialDelay = 500;
            _tips.ReshowDelay = 1000;
            _tips.AutoPopDelay = 10000;
            _tips.ShowAlways = true;

            _tips.SetToolTip(LogoButton, Properties.Resources.MenuLogo);
			_tips.SetToolTip(CompactButton, Properties.Resources.MenuCompact);
			_tips.SetToolTip(MaximizeButton, Properties.Resources.MenuMaximize);
            _tips.SetToolTip(ExitButton, Properties.Resources.MenuClose);
            _tips.SetToolTip(MinimizeButton, Properties.Resources.MenuMinimize);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnActivated
        /// 
        /// <summary>
        /// アクティブ化した時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnActivated(EventArgs e)
        {
            // Until OnCreateControl runs, _color is still Color.Empty.
            BackColor = _color;
            base.OnActivated(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnDeactivate
        /// 
        /// <summary>
        /// 非アクティブ化した時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnDeactivate(EventArgs e)
        {
            // An inactive window shows the plain window colour in place of the captured colour.
            BackColor = System.Drawing.SystemColors.Window;
            base.OnDeactivate(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnMaximized
        /// 
        /// <summary>
        /// 表示状態が最大化になった時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnMaximized(EventArgs e)
        {
            // Once the window is maximized, the button's image and tooltip switch to the normalize
            // action.
            MaximizeButton.Styles.NormalStyle.Image = Properties.Resources.NormalizeButton;
            _tips.SetToolTip(MaximizeButton, Properties.Resources.MenuNormalize);
            base.OnMaximized(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnNormalized
        /// 
        /// <summary>
        /// OnNormalized メソッドが呼ばれた時に発生します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnNormalized(EventArgs e)
        {
            // Unless the window really is Normal, the method returns early, so the image, the
            // tooltip and the base call are all skipped.
            if (WindowState != FormWindowState.Normal) return;
            MaximizeButton.Styles.NormalStyle.Image = Properties.Resources.MaximizeButton;
            _tips.SetToolTip(MaximizeButton, Properties.Resources.MenuMaximize);
            base.OnNormalized(e);
        }

        #region Implementation of IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The ToolTip is created with the field rather than placed in components, so it is
            // disposed on its own here, and only when disposing is true.
            if (disposing) _tips.Dispose();
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.LayoutPanel = new Milaria.Forms.TableLayoutPanel();
            this.LogoButton = new Milaria.Forms.FlatButton();
            this.ToolsPanel = new Milaria.Forms.FlowLayoutPanel();
            this.ExitButton = new Milaria.Forms.FlatButton();
            this.MaximizeButton = new Milaria.Forms.FlatButton();
            this.MinimizeButton = new Milaria.Forms.FlatButton();
            this.CompactButton = new Milaria.Forms.FlatButton();
            this.LayoutPanel.SuspendLayout();
            this.ToolsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayoutPanel
            // 
            this.LayoutPanel.ColumnCount = 2;
            this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel.Controls.Add(this.LogoButton, 0, 0);
            this.LayoutPanel.Controls.Add(this.ToolsPanel, 1, 0);
            this.LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.LayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.LayoutPanel.Name = "LayoutPanel";
            this.LayoutPanel.RowCount = 1;
            this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel.Size = new System.Drawing.Size(500, 30);
            this.LayoutPanel.TabIndex = 0;
            // 
            // LogoButton
            // 
            this.LogoButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.Content = "";
            this.LogoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LogoButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogoButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.FlatAppearance.BorderSize = 0;
            this.LogoButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LogoButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.LogoButton.Image = null;
            this.LogoButton.Location = new System.Drawing.Point(0, 0);
            this.LogoButton.Margin = new System.Windows.Forms.Padding(0);
            this.LogoButton.Name = "LogoButton";
            this.LogoButton.Size = new System.Drawing.Size(64, 30);
            this.LogoButton.Styles.NormalStyle.BorderSize = 0;
            this.LogoButton.Styles.NormalStyle.Image = Properties.Resources.TitleLogo;
            this.LogoButton.TabIndex = 5;
            this.LogoButton.UseVisualStyleBackColor = true;
            // 
            // ToolsPanel
            // 
            this.ToolsPanel.Controls.Add(this.ExitButton);
            this.ToolsPanel.Controls.Add(this.MaximizeButton);
            this.ToolsPanel.Controls.Add(this.MinimizeButton);
            this.ToolsPanel.Controls.Add(this.CompactButton);
            this.ToolsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.ToolsPanel.Location = new System.Drawing.Point(64, 0);
            this.ToolsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ToolsPanel.Name = "ToolsPanel";
            this.ToolsPanel.Size = new System.Drawing.Size(436, 30);
            this.ToolsPanel.TabIndex = 1;
            // 
            // ExitButton
            // 
            this.ExitButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.Content = "";
            this.ExitButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.BorderSize = 0;
            this.ExitButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ExitButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ExitButton.Image = null;
            this.ExitButton.Location = new System.Drawing.Point(398, 0);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(0);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(38, 30);
            this.ExitButton.Styles.MouseDownStyle.BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.ExitButton.Styles.MouseDownStyle.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ExitButton.Styles.MouseDownStyle.BorderSize = 1;
            this.ExitButton.Styles.MouseOverStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.ExitButton.Styles.MouseOverStyle.BorderColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.ExitButton.Styles.MouseOverStyle.BorderSize = 1;
            this.ExitButton.Styles.NormalStyle.BorderSize = 0;
            this.ExitButton.Styles.NormalStyle.Image = Properties.Resources.CloseButton;
            this.ExitButton.TabIndex = 0;
            this.ExitButton.UseVisualStyleBackColor = true;
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.Content = "";
            this.MaximizeButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.FlatAppearance.BorderSize = 0;
            this.MaximizeButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MaximizeButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MaximizeButton.Image = null;
            this.MaximizeButton.Location = new System.Drawing.Point(360, 0);
            this.MaximizeButton.Margin = new System.Windows.Forms.Padding(0);
            this.MaximizeButton.Name = "MaximizeButton";
            this.MaximizeButton.Size = new System.Drawing.Size(38, 30);
            this.MaximizeButton.Styles.MouseDownStyle.BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.MaximizeButton.Styles.MouseDownStyle.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.MaximizeButton.Styles.MouseDownStyle.BorderSize = 1;
            this.MaximizeButton.Styles.MouseOverStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.MaximizeButton.Styles.MouseOverStyle.BorderColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.MaximizeButton.Styles.MouseOverStyle.BorderSize = 1;
            this.MaximizeButton.Styles.NormalStyle.BorderSize = 0;
            this.MaximizeButton.Styles.NormalStyle.Image = Properties.Resources.MaximizeButton;
            this.MaximizeButton.TabIndex = 1;
            this.MaximizeButton.UseVisualStyleBackColor = true;
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.Content = "";
            this.MinimizeButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.FlatAppearance.BorderSize = 0;
            this.MinimizeButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MinimizeButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.MinimizeButton.Image = null;
            this.MinimizeButton.Location = new System.Drawing.Point(322, 0);
            this.MinimizeButton.Margin = new System.Windows.Forms.Padding(0);
            this.MinimizeButton.Name = "MinimizeButton";
            this.MinimizeButton.Size = new System.Drawing.Size(38, 30);
            this.MinimizeButton.Styles.MouseDownStyle.BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.MinimizeButton.Styles.MouseDownStyle.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.MinimizeButton.Styles.MouseDownStyle.BorderSize = 1;
            this.MinimizeButton.Styles.MouseOverStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.MinimizeButton.Styles.MouseOverStyle.BorderColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.MinimizeButton.Styles.MouseOverStyle.BorderSize = 1;
            this.MinimizeButton.Styles.NormalStyle.BorderSize = 0;
            this.MinimizeButton.Styles.NormalStyle.Image = Properties.Resources.MinimizeButton;
            this.MinimizeButton.TabIndex = 3;
            this.MinimizeButton.UseVisualStyleBackColor = true;
            // 
            // CompactButton
            // 
            this.CompactButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.Content = "";
            this.CompactButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.FlatAppearance.BorderSize = 0;
            this.CompactButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CompactButton.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CompactButton.Image = null;
            this.CompactButton.Location = new System.Drawing.Point(293, 0);
            this.CompactButton.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CompactButton.Name = "CompactButton";
            this.CompactButton.Size = new System.Drawing.Size(25, 20);
            this.CompactButton.Styles.MouseDownStyle.BackColor = System.Drawing.Color.FromArgb(0, 20, 100);
            this.CompactButton.Styles.MouseOverStyle.BackColor = System.Drawing.Color.FromArgb(0, 50, 145);
            this.CompactButton.Styles.NormalStyle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.CompactButton.Styles.NormalStyle.BorderSize = 0;
            this.CompactButton.Styles.NormalStyle.Image = Properties.Resources.CompactButton;
            this.CompactButton.TabIndex = 5;
            this.CompactButton.UseVisualStyleBackColor = true;
            // 
            // CustomCaptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.Controls.Add(this.LayoutPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CustomCaptionControl";
            this.Size = new System.Drawing.Size(500, 30);
            this.LayoutPanel.ResumeLayout(false);
            this.ToolsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Holds Color.Empty until OnCreateControl captures the real background colour.
        /// </summary>
        private System.Drawing.Color _color = System.Drawing.Color.Empty;
        private ToolTip _tips = new ToolTip();
        private Milaria.Forms.TableLayoutPanel LayoutPanel;
        private Milaria.Forms.FlowLayoutPanel ToolsPanel;
        private FlatButton ExitButton;
        private FlatButton MaximizeButton;
        private FlatButton MinimizeButton;
        private FlatButton CompactButton;
        private FlatButton LogoButton;
        #endregion
    }
}
