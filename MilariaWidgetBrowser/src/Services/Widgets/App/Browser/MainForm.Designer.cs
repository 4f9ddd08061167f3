#pragma warning disable 1591

namespace Milaria.Services.Widgets.App.Browser
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Milaria.Forms.TableLayoutPanel RootPanel;
        private Milaria.Forms.Panel WrapperPanel;
        private Milaria.Forms.WebControl      RightControl;
        private CustomCaptionControl HeaderControl;
        private SideMenu                   LeftControl;
        private System.Windows.Forms.SplitContainer  ContentsPanel;
        private System.Windows.Forms.PictureBox      Separator;

        /* ----------------------------------------------------------------- */
        ///
        /// Dispose
        /// 
        /// <summary>
        /// 使用されているリソースを破棄します。
        /// </summary>
        /// 
        /// <param name="disposing">
        /// マネージ・アンマネージの両方のリソースを破棄する場合は true、
        /// マネージリソースのみを破棄する場合は false。
        /// </param>
        ///
        /* ----------------------------------------------------------------- */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.RootPanel = new Milaria.Forms.TableLayoutPanel();
            this.WrapperPanel = new Milaria.Forms.Panel();
            this.ContentsPanel = new System.Windows.Forms.SplitContainer();
            this.LeftControl = new Milaria.Services.Widgets.App.Browser.SideMenu();
            this.RightControl = new Milaria.Forms.WebControl();
            this.HeaderControl = new Milaria.Services.Widgets.App.Browser.CustomCaptionControl();
            this.Separator = new System.Windows.Forms.PictureBox();
            this.RootPanel.SuspendLayout();
            this.WrapperPanel.SuspendLayout();
            this.ContentsPanel.Panel1.SuspendLayout();
            this.ContentsPanel.Panel2.SuspendLayout();
            this.ContentsPanel.SuspendLayout();
            this.LeftControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // RootPanel
            // 
            this.RootPanel.ColumnCount = 1;
            this.RootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.Controls.Add(this.WrapperPanel, 0, 2);
            this.RootPanel.Controls.Add(this.HeaderControl, 0, 0);
            this.RootPanel.Controls.Add(this.Separator, 0, 1);
            this.RootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RootPanel.Location = new System.Drawing.Point(1, 0);
            this.RootPanel.Name = "RootPanel";
            this.RootPanel.RowCount = 3;
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.Size = new System.Drawing.Size(798, 499);
            this.RootPanel.TabIndex = 0;
            // 
            // WrapperPanel
            // 
            this.WrapperPanel.Controls.Add(this.ContentsPanel);
            this.WrapperPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WrapperPanel.Location = new System.Drawing.Point(0, 31);
            this.WrapperPanel.Margin = new System.Windows.Forms.Padding(0);
            this.WrapperPanel.Name = "WrapperPanel";
            this.WrapperPanel.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.WrapperPanel.Size = new System.Drawing.Size(798, 468);
            this.WrapperPanel.TabIndex = 2;
            // 
            // ContentsPanel
            // 
            this.ContentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentsPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ContentsPanel.IsSplitterFixed = true;
            this.ContentsPanel.Location = new System.Drawing.Point(4, 0);
            this.ContentsPanel.Name = "ContentsPanel";
            // 
            // ContentsPanel.Panel1
            // 
            this.ContentsPanel.Panel1.Controls.Add(this.LeftControl);
            this.ContentsPanel.Panel1MinSize = 328;
            // 
            // ContentsPanel.Panel2
            // 
            this.ContentsPanel.Panel2.Controls.Add(this.RightControl);
            this.ContentsPanel.Panel2MinSize = 1;
            this.ContentsPanel.Size = new System.Drawing.Size(790, 464);
            this.ContentsPanel.SplitterDistance = 328;
            this.ContentsPanel.SplitterWidth = 2;
            this.ContentsPanel.TabIndex = 1;
            // 
            // LeftControl
            // 
            this.LeftControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftControl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.LeftControl.IsSplitterFixed = true;
            this.LeftControl.Location = new System.Drawing.Point(0, 0);
            this.LeftControl.Margin = new System.Windows.Forms.Padding(0);
            this.LeftControl.Name = "LeftControl";
            this.LeftControl.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // LeftControl.Panel1
            // 
            this.LeftControl.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.LeftControl.Panel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LeftControl.Panel1MinSize = 60;
            // 
            // LeftControl.Panel2
            // 
            this.LeftControl.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.LeftControl.Panel2MinSize = 1;
            this.LeftControl.Size = new System.Drawing.Size(328, 464);
            this.LeftControl.SplitterDistance = 60;
            this.LeftControl.SplitterWidth = 1;
            this.LeftControl.TabIndex = 0;
            // 
            // RightControl
            // 
            this.RightControl.AllowWebBrowserDrop = false;
            this.RightControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightControl.Location = new System.Drawing.Point(0, 0);
            this.RightControl.Margin = new System.Windows.Forms.Padding(0);
            this.RightControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.RightControl.Name = "RightControl";
            this.RightControl.ScriptErrorsSuppressed = true;
            this.RightControl.Size = new System.Drawing.Size(460, 464);
            this.RightControl.TabIndex = 0;
            this.RightControl.Url = new System.Uri("", System.UriKind.Relative);
            this.RightControl.UserAgent = "";
            // 
            // HeaderControl
            // 
            this.HeaderControl.Active = true;
            this.HeaderControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.HeaderControl.CloseBox = true;
            this.HeaderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderControl.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.HeaderControl.Location = new System.Drawing.Point(0, 0);
            this.HeaderControl.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderControl.MaximizeBox = true;
            this.HeaderControl.MinimizeBox = true;
            this.HeaderControl.Name = "HeaderControl";
            this.HeaderControl.Size = new System.Drawing.Size(798, 30);
            this.HeaderControl.TabIndex = 0;
            this.HeaderControl.WindowState = System.Windows.Forms.FormWindowState.Normal;
            // 
            // Separator
            // 
            this.Separator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.Separator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Separator.Location = new System.Drawing.Point(0, 30);
            this.Separator.Margin = new System.Windows.Forms.Padding(0);
            this.Separator.Name = "Separator";
            this.Separator.Size = new System.Drawing.Size(798, 1);
            this.Separator.TabIndex = 1;
            this.Separator.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.RootPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(330, 200);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MilariaWidget";
            this.RootPanel.ResumeLayout(false);
            this.WrapperPanel.ResumeLayout(false);
            this.ContentsPanel.Panel1.ResumeLayout(false);
            this.ContentsPanel.Panel2.ResumeLayout(false);
            this.ContentsPanel.ResumeLayout(false);
            this.LeftControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
