/*
 * Shows the local time, that time shifted by Offset, and a message describing Offset, and
 * refreshes all three every 100 ms from a timer. The constructor builds the controls, wires the
 * resize and click handlers, then starts the timer. Each tick recomputes the labels from
 * DateTime.Now and the current Offset, so a newly set Offset appears on the next tick without any
 * other call. Clicking the button raises Sync for the host to handle. Resizing the button's panel
 * recenters the button by recomputing the panel padding.
 */
using Milaria.Forms;
using Milaria.Services.Forms.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Panel = Milaria.Forms.Panel;
using TableLayoutPanel = Milaria.Forms.TableLayoutPanel;

namespace Milaria.Services.Clock.Forms
{
    /* ---------------------------------------------------------------------- */
    ///
    /// ClockControl
    ///
    /// <summary>
    /// Provides functionality to show the local time, the server time
    /// and their offset.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class ClockControl : ControlBase
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// ClockControl
        ///
        /// <summary>
        /// Initializes a new instance of the ClockControl class.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public ClockControl()
        {
            // Must run first, because SyncPanel, SyncButton and the labels are created here and
            // the handlers below would dereference null without them.
            InitializeComponent();

            // The button is docked to fill the panel, so the padding alone sets its size and
            // position. It is recomputed on every resize to keep a 180 by 30 area centered.
            SyncPanel.Resize  += (s, e) => UpdateSyncLayout();
            // Routing through OnSync lets a subclass override how Sync is raised, and handlers
            // receive this control as sender, not the button.
            SyncButton.Click  += (s, e) => OnSync(e);

            // At 100 ms the millisecond digits visibly advance about ten times a second.
            _timer.Interval = 100;
            _timer.Tick += (s, e) => UpdateClock();
            // The timer is started here, so the labels begin updating as soon as the control
            // exists, with no further call from the host.
            _timer.Start();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// ClockControl
        ///
        /// <summary>
        /// Initializes a new instance of the ClockControl class with the
        /// specified offset value.
        /// </summary>
        ///
        /// <param name="offset">Offset.</param>
        ///
        /* ------------------------------------------------------------------ */
        public ClockControl(TimeSpan offset) : this() => Offset = offset;

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Offset
        ///
        /// <summary>
        /// Gets or sets the offset about local and remote time.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public TimeSpan Offset { get; set; } = TimeSpan.Zero;

        #endregion

        #region Events

        /* ------------------------------------------------------------------ */
        ///
        /// Sync
        ///
        /// <summary>
        /// Occures when Sync button is clicked.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public event EventHandler Sync;

        /* ------------------------------------------------------------------ */
        ///
        /// OnSync
        ///
        /// <summary>
        /// Called when Sync button is clicked.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected virtual void OnSync(EventArgs e) => Sync?.Invoke(this, e);

        #endregion

        #region Handlers

        /* ------------------------------------------------------------------ */
        ///
        /// UpdateClock
        ///
        /// <summary>
        /// Updates the clock status.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void UpdateClock()
        {
            // Renders like 2016/07/19 12:12:12.123, a 24-hour time with milliseconds. In a .NET
            // custom format the slash is the date separator placeholder and follows the current
            // culture.
            var format = "yyyy/MM/dd HH:mm:ss.fff";
            var local  = DateTime.Now;
            // Both labels derive from one DateTime.Now reading, so they differ by exactly Offset.
            // For example, local 12:00:00.000 with an Offset of 90 seconds shows 12:01:30.000.
            var remote = local + Offset;

            LocalClockLabel.Text  = local.ToString(format);
            ServerClockLabel.Text = remote.ToString(format);
            OffsetLabel.Text      = Offset.ToMessage();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// UpdateSyncLayout
        ///
        /// <summary>
        /// Updates the layout of Sync panel.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void UpdateSyncLayout()
        {
            var button_w = 180;
            var button_h = 30;

            // For example, a 294 by 39 panel gives x = (294 - 180) / 2 = 57 and y = (39 - 30) / 2
            // = 4 with integer division. A panel smaller than the button yields 0 instead of
            // negative padding.
            var x = Math.Max((SyncPanel.Width - button_w) / 2, 0);
            var y = Math.Max((SyncPanel.Height - button_h) / 2, 0);

            SyncPanel.Padding = new Padding(x, y, x, y);
        }

        #endregion

        #region Windows Form Designer generated code

        /* ------------------------------------------------------------------ */
        ///
        /// Dispose
        ///
        /// <summary>
        /// Releases the unmanaged resources used by the Forms and optionally
        /// releases the managed resources.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to
        /// releases only unmanaged resources.
        /// </param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            // _timer is not held in components, so it needs its own Dispose call here.
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// InitializeComponent
        ///
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void InitializeComponent()
        {
            this.LayoutPanel = new TableLayoutPanel();
            this.TitlePictureBox = new PictureBox();
            this.LocalPrefixLabel = new Label();
            this.LocalClockLabel = new Label();
            this.ServerPrefixLabel = new Label();
            this.ServerClockLabel = new Label();
            this.OffsetLabel = new Label();
            this.SeparatorPictureBox = new PictureBox();
            this.SyncPanel = new Panel();
            this.SyncButton = new FlatButton();
            LayoutPanel.SuspendLayout();
            ((ISupportInitialize) (this.TitlePictureBox)).BeginInit();
            ((ISupportInitialize) (this.SeparatorPictureBox)).BeginInit();
            SyncPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayoutPanel
            // 
            this.LayoutPanel.ColumnCount = 2;
            this.LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.LayoutPanel.Controls.Add(this.TitlePictureBox, 0, 0);
            this.LayoutPanel.Controls.Add(this.LocalPrefixLabel, 0, 1);
            this.LayoutPanel.Controls.Add(this.LocalClockLabel, 1, 1);
            this.LayoutPanel.Controls.Add(this.ServerPrefixLabel, 0, 2);
            this.LayoutPanel.Controls.Add(this.ServerClockLabel, 1, 2);
            this.LayoutPanel.Controls.Add(this.OffsetLabel, 0, 3);
            this.LayoutPanel.Controls.Add(this.SeparatorPictureBox, 0, 4);
            this.LayoutPanel.Controls.Add(this.SyncPanel, 0, 5);
            this.LayoutPanel.Dock = DockStyle.Fill;
            this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.LayoutPanel.Margin = new Padding(0);
            this.LayoutPanel.Name = "LayoutPanel";
            this.LayoutPanel.RowCount = 7;
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            this.LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.LayoutPanel.Size = new System.Drawing.Size(300, 190);
            this.LayoutPanel.TabIndex = 0;
            // 
            // TitlePictureBox
            // 
            this.LayoutPanel.SetColumnSpan(this.TitlePictureBox, 2);
            this.TitlePictureBox.Dock = DockStyle.Fill;
            this.TitlePictureBox.Image = Resources.Title;
            this.TitlePictureBox.Location = new System.Drawing.Point(3, 3);
            this.TitlePictureBox.Name = "TitlePictureBox";
            this.TitlePictureBox.Size = new System.Drawing.Size(294, 44);
            this.TitlePictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.TitlePictureBox.TabIndex = 0;
            this.TitlePictureBox.TabStop = false;
            // 
            // LocalPrefixLabel
            // 
            this.LocalPrefixLabel.AutoSize = true;
            this.LocalPrefixLabel.Dock = DockStyle.Fill;
            this.LocalPrefixLabel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (64)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.LocalPrefixLabel.Location = new System.Drawing.Point(3, 50);
            this.LocalPrefixLabel.Name = "LocalPrefixLabel";
            this.LocalPrefixLabel.Size = new System.Drawing.Size(114, 20);
            this.LocalPrefixLabel.TabIndex = 1;
            this.LocalPrefixLabel.Text = "パソコンの時刻：";
            this.LocalPrefixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LocalClockLabel
            // 
            this.LocalClockLabel.AutoSize = true;
            this.LocalClockLabel.Dock = DockStyle.Fill;
            this.LocalClockLabel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (64)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.LocalClockLabel.Location = new System.Drawing.Point(123, 50);
            this.LocalClockLabel.Name = "LocalClockLabel";
            this.LocalClockLabel.Size = new System.Drawing.Size(174, 20);
            this.LocalClockLabel.TabIndex = 2;
            this.LocalClockLabel.Text = "2016/07/19 12:12:12.123";
            this.LocalClockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ServerPrefixLabel
            // 
            this.ServerPrefixLabel.AutoSize = true;
            this.ServerPrefixLabel.Dock = DockStyle.Fill;
            this.ServerPrefixLabel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (64)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.ServerPrefixLabel.Location = new System.Drawing.Point(3, 70);
            this.ServerPrefixLabel.Name = "ServerPrefixLabel";
            this.ServerPrefixLabel.Size = new System.Drawing.Size(114, 20);
            this.ServerPrefixLabel.TabIndex = 3;
            this.ServerPrefixLabel.Text = "サーバの時刻：";
            this.ServerPrefixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ServerClockLabel
            // 
            this.ServerClockLabel.AutoSize = true;
            this.ServerClockLabel.Dock = DockStyle.Fill;
            this.ServerClockLabel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (64)))), ((int) (((byte) (64)))), ((int) (((byte) (64)))));
            this.ServerClockLabel.Location = new System.Drawing.Point(123, 70);
            this.ServerClockLabel.Name = "ServerClockLabel";
            this.ServerClockLabel.Size = new System.Drawing.Size(174, 20);
            this.ServerClockLabel.TabIndex = 4;
            this.ServerClockLabel.Text = "2016/07/19 13:13:13.123";
            this.ServerClockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OffsetLabel
            // 
            this.OffsetLabel.AutoSize = true;
            this.LayoutPanel.SetColumnSpan(this.OffsetLabel, 2);
            this.OffsetLabel.Dock = DockStyle.Fill;
            this.OffsetLabel.Font = new System.Drawing.Font("Meiryo UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte) (128)));
            this.OffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (193)))), ((int) (((byte) (39)))), ((int) (((byte) (45)))));
            this.OffsetLabel.Location = new System.Drawing.Point(3, 90);
            this.OffsetLabel.Name = "OffsetLabel";
            this.OffsetLabel.Size = new System.Drawing.Size(294, 25);
            this.OffsetLabel.TabIndex = 5;
            this.OffsetLabel.Text = "時計が 170.22 秒進んでいます";
            this.OffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SeparatorPictureBox
            // 
            this.LayoutPanel.SetColumnSpan(this.SeparatorPictureBox, 2);
            this.SeparatorPictureBox.Dock = DockStyle.Fill;
            this.SeparatorPictureBox.Image = Resources.Separator;
            this.SeparatorPictureBox.Location = new System.Drawing.Point(3, 118);
            this.SeparatorPictureBox.Name = "SeparatorPictureBox";
            this.SeparatorPictureBox.Size = new System.Drawing.Size(294, 14);
            this.SeparatorPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.SeparatorPictureBox.TabIndex = 6;
            this.SeparatorPictureBox.TabStop = false;
            // 
            // SyncPanel
            // 
            this.LayoutPanel.SetColumnSpan(this.SyncPanel, 2);
            this.SyncPanel.Controls.Add(this.SyncButton);
            this.SyncPanel.Dock = DockStyle.Fill;
            this.SyncPanel.Location = new System.Drawing.Point(3, 138);
            this.SyncPanel.Name = "SyncPanel";
            this.SyncPanel.Size = new System.Drawing.Size(294, 39);
            this.SyncPanel.TabIndex = 7;
            // 
            // SyncButton
            // 
            this.SyncButton.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.Content = "";
            this.SyncButton.Cursor = Cursors.Hand;
            this.SyncButton.Dock = DockStyle.Fill;
            this.SyncButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.FlatAppearance.BorderSize = 0;
            this.SyncButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.FlatStyle = FlatStyle.Flat;
            this.SyncButton.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.SyncButton.Image = null;
            this.SyncButton.Location = new System.Drawing.Point(0, 0);
            this.SyncButton.Margin = new Padding(0);
            this.SyncButton.Name = "SyncButton";
            this.SyncButton.Size = new System.Drawing.Size(294, 39);
            this.SyncButton.Styles.NormalStyle.BorderSize = 0;
            this.SyncButton.Styles.NormalStyle.Image = Resources.SyncButton;
            this.SyncButton.TabIndex = 0;
            this.SyncButton.UseVisualStyleBackColor = true;
            // 
            // ClockControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.LayoutPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte) (128)));
            this.Name = "ClockControl";
            this.Size = new System.Drawing.Size(300, 190);
            LayoutPanel.ResumeLayout(false);
            LayoutPanel.PerformLayout();
            ((ISupportInitialize) (this.TitlePictureBox)).EndInit();
            ((ISupportInitialize) (this.SeparatorPictureBox)).EndInit();
            SyncPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components = null;
        private TableLayoutPanel LayoutPanel;
        private PictureBox TitlePictureBox;
        private Label LocalPrefixLabel;
        private Label LocalClockLabel;
        private Label ServerPrefixLabel;
        private Label ServerClockLabel;
        private Label OffsetLabel;
        private PictureBox SeparatorPictureBox;
        private Panel SyncPanel;
        private FlatButton SyncButton;

        /// <summary>
        /// Created at field initialization, before the constructor body sets its interval and Tick
        /// handler.
        /// </summary>
        private Timer _timer = new Timer();
   }
}
