namespace Milaria.Services.Widgets.Browser
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.RootPanel = new System.Windows.Forms.SplitContainer();
            this.MainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MenuBrowser = new Milaria.Forms.Controls.WebControl();
            this.MainBrowser = new Milaria.Forms.Controls.WebControl();
            ((System.ComponentModel.ISupportInitialize)(this.RootPanel)).BeginInit();
            this.RootPanel.Panel1.SuspendLayout();
            this.RootPanel.Panel2.SuspendLayout();
            this.RootPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).BeginInit();
            this.SuspendLayout();
            //
            // RootPanel
            //
            this.RootPanel.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this.MainBindingSource, "MenuOnly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RootPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.RootPanel.IsSplitterFixed = true;
            this.RootPanel.Location = new System.Drawing.Point(0, 0);
            this.RootPanel.Name = "RootPanel";
            //
            // RootPanel.Panel1
            //
            this.RootPanel.Panel1.Controls.Add(this.MenuBrowser);
            this.RootPanel.Panel1MinSize = 328;
            //
            // RootPanel.Panel2
            //
            this.RootPanel.Panel2.Controls.Add(this.MainBrowser);
            this.RootPanel.Panel2MinSize = 1;
            this.RootPanel.Size = new System.Drawing.Size(984, 461);
            this.RootPanel.SplitterDistance = 328;
            this.RootPanel.SplitterWidth = 1;
            this.RootPanel.TabIndex = 0;
            this.RootPanel.TabStop = false;
            //
            // MainBindingSource
            //
            this.MainBindingSource.DataSource = typeof(Milaria.Services.Widgets.Browser.MainPresenter);
            //
            // MenuBrowser
            //
            this.MenuBrowser.AllowWebBrowserDrop = false;
            this.MenuBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MenuBrowser.IsWebBrowserContextMenuEnabled = false;
            this.MenuBrowser.Location = new System.Drawing.Point(0, 0);
            this.MenuBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.MenuBrowser.Name = "MenuBrowser";
            this.MenuBrowser.ScriptErrorsSuppressed = true;
            this.MenuBrowser.Size = new System.Drawing.Size(328, 461);
            this.MenuBrowser.TabIndex = 0;
            this.MenuBrowser.UserAgent = "";
            //
            // MainBrowser
            //
            this.MainBrowser.AllowWebBrowserDrop = false;
            this.MainBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainBrowser.Location = new System.Drawing.Point(0, 0);
            this.MainBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.MainBrowser.Name = "MainBrowser";
            this.MainBrowser.ScriptErrorsSuppressed = true;
            this.MainBrowser.Size = new System.Drawing.Size(655, 461);
            this.MainBrowser.TabIndex = 0;
            this.MainBrowser.UserAgent = "";
            //
            // MainWindow
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 461);
            this.Controls.Add(this.RootPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(350, 240);
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MilariaWidget";
            this.RootPanel.Panel1.ResumeLayout(false);
            this.RootPanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RootPanel)).EndInit();
            this.RootPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer RootPanel;
        private System.Windows.Forms.BindingSource MainBindingSource;
        private Milaria.Forms.Controls.WebControl MenuBrowser;
        private Milaria.Forms.Controls.WebControl MainBrowser;
    }
}
