namespace Milaria.Services.Widgets.Tasktray
{
    partial class SettingWindow
    {
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer サポートに必要なメソッドです。
        /// コードエディタで内容を修正しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingWindow));
            this.RootPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SettingTabPanel = new System.Windows.Forms.TabControl();
            this.GeneralTabPage = new System.Windows.Forms.TabPage();
            this.GeneralSettingPanel = new Milaria.Forms.Controls.TableLayoutPanel();
            this.NoticeLocationComboBox = new System.Windows.Forms.ComboBox();
            this.SettingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NoticeLocationLabel = new System.Windows.Forms.Label();
            this.NoticeHotNewsCheckBox = new System.Windows.Forms.CheckBox();
            this.NoticeNewsCheckBox = new System.Windows.Forms.CheckBox();
            this.NoticeEolCheckBox = new System.Windows.Forms.CheckBox();
            this.NoticeCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.MinimizeCheckBox = new System.Windows.Forms.CheckBox();
            this.ViewLabel = new System.Windows.Forms.Label();
            this.ViewComboBox = new System.Windows.Forms.ComboBox();
            this.ActionLabel = new System.Windows.Forms.Label();
            this.StartupCheckBox = new System.Windows.Forms.CheckBox();
            this.ReserveLabel = new System.Windows.Forms.Label();
            this.VersionTabPage = new System.Windows.Forms.TabPage();
            this.VersionPanel = new Milaria.Forms.Controls.VersionControl();
            this.ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ExitButton = new Milaria.Forms.Controls.Button();
            this.ApplyButton = new Milaria.Forms.Controls.Button();
            this.RootPanel.SuspendLayout();
            this.SettingTabPanel.SuspendLayout();
            this.GeneralTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingBindingSource)).BeginInit();
            this.GeneralSettingPanel.SuspendLayout();
            this.VersionTabPage.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RootPanel
            // 
            this.RootPanel.ColumnCount = 1;
            this.RootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.Controls.Add(this.SettingTabPanel, 0, 0);
            this.RootPanel.Controls.Add(this.ButtonPanel, 0, 1);
            this.RootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RootPanel.Location = new System.Drawing.Point(0, 0);
            this.RootPanel.Name = "RootPanel";
            this.RootPanel.RowCount = 2;
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.RootPanel.Size = new System.Drawing.Size(464, 411);
            this.RootPanel.TabIndex = 0;
            // 
            // SettingTabPanel
            // 
            this.SettingTabPanel.Controls.Add(this.GeneralTabPage);
            this.SettingTabPanel.Controls.Add(this.VersionTabPage);
            this.SettingTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingTabPanel.Location = new System.Drawing.Point(3, 3);
            this.SettingTabPanel.Name = "SettingTabPanel";
            this.SettingTabPanel.SelectedIndex = 0;
            this.SettingTabPanel.Size = new System.Drawing.Size(458, 345);
            this.SettingTabPanel.TabIndex = 1;
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.GeneralSettingPanel);
            this.GeneralTabPage.Location = new System.Drawing.Point(4, 24);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.Padding = new System.Windows.Forms.Padding(12);
            this.GeneralTabPage.Size = new System.Drawing.Size(450, 317);
            this.GeneralTabPage.TabIndex = 0;
            this.GeneralTabPage.Text = "設定";
            this.GeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // GeneralSettingPanel
            // 
            this.GeneralSettingPanel.ColumnCount = 2;
            this.GeneralSettingPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.GeneralSettingPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.GeneralSettingPanel.Controls.Add(this.NoticeLocationComboBox, 1, 8);
            this.GeneralSettingPanel.Controls.Add(this.NoticeLocationLabel, 0, 8);
            this.GeneralSettingPanel.Controls.Add(this.NoticeHotNewsCheckBox, 1, 7);
            this.GeneralSettingPanel.Controls.Add(this.NoticeNewsCheckBox, 1, 6);
            this.GeneralSettingPanel.Controls.Add(this.NoticeEolCheckBox, 1, 5);
            this.GeneralSettingPanel.Controls.Add(this.NoticeCheckBox, 1, 4);
            this.GeneralSettingPanel.Controls.Add(this.AutoUpdateCheckBox, 1, 3);
            this.GeneralSettingPanel.Controls.Add(this.MinimizeCheckBox, 1, 2);
            this.GeneralSettingPanel.Controls.Add(this.ViewLabel, 0, 0);
            this.GeneralSettingPanel.Controls.Add(this.ViewComboBox, 1, 0);
            this.GeneralSettingPanel.Controls.Add(this.ActionLabel, 0, 1);
            this.GeneralSettingPanel.Controls.Add(this.StartupCheckBox, 1, 1);
            this.GeneralSettingPanel.Controls.Add(this.ReserveLabel, 0, 2);
            this.GeneralSettingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GeneralSettingPanel.Location = new System.Drawing.Point(12, 12);
            this.GeneralSettingPanel.Name = "GeneralSettingPanel";
            this.GeneralSettingPanel.RowCount = 10;
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.GeneralSettingPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.GeneralSettingPanel.Size = new System.Drawing.Size(426, 293);
            this.GeneralSettingPanel.TabIndex = 0;
            // 
            // NoticeLocationComboBox
            // 
            this.NoticeLocationComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.SettingBindingSource, "NoticeLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeLocationComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeLocationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NoticeLocationComboBox.FormattingEnabled = true;
            this.NoticeLocationComboBox.Location = new System.Drawing.Point(83, 227);
            this.NoticeLocationComboBox.Name = "NoticeLocationComboBox";
            this.NoticeLocationComboBox.Size = new System.Drawing.Size(340, 23);
            this.NoticeLocationComboBox.TabIndex = 12;
            // 
            // SettingBindingSource
            // 
            this.SettingBindingSource.DataSource = typeof(SettingPresenter);
            // 
            // NoticeLocationLabel
            // 
            this.NoticeLocationLabel.AutoSize = true;
            this.NoticeLocationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeLocationLabel.Location = new System.Drawing.Point(3, 227);
            this.NoticeLocationLabel.Margin = new System.Windows.Forms.Padding(3);
            this.NoticeLocationLabel.Name = "NoticeLocationLabel";
            this.NoticeLocationLabel.Size = new System.Drawing.Size(74, 22);
            this.NoticeLocationLabel.TabIndex = 11;
            this.NoticeLocationLabel.Text = "通知位置";
            this.NoticeLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NoticeHotNewsCheckBox
            // 
            this.NoticeHotNewsCheckBox.AutoSize = true;
            this.NoticeHotNewsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "NoticeHotNews", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeHotNewsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingBindingSource, "Notice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeHotNewsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeHotNewsCheckBox.Location = new System.Drawing.Point(100, 199);
            this.NoticeHotNewsCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NoticeHotNewsCheckBox.Name = "NoticeHotNewsCheckBox";
            this.NoticeHotNewsCheckBox.Size = new System.Drawing.Size(323, 22);
            this.NoticeHotNewsCheckBox.TabIndex = 10;
            this.NoticeHotNewsCheckBox.Text = "注目ニュース";
            this.NoticeHotNewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // NoticeNewsCheckBox
            // 
            this.NoticeNewsCheckBox.AutoSize = true;
            this.NoticeNewsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "NoticeNews", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeNewsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingBindingSource, "Notice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeNewsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeNewsCheckBox.Location = new System.Drawing.Point(100, 171);
            this.NoticeNewsCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NoticeNewsCheckBox.Name = "NoticeNewsCheckBox";
            this.NoticeNewsCheckBox.Size = new System.Drawing.Size(323, 22);
            this.NoticeNewsCheckBox.TabIndex = 9;
            this.NoticeNewsCheckBox.Text = "新着ニュース";
            this.NoticeNewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // NoticeEolCheckBox
            // 
            this.NoticeEolCheckBox.AutoSize = true;
            this.NoticeEolCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "NoticeEol", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeEolCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingBindingSource, "Notice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeEolCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeEolCheckBox.Location = new System.Drawing.Point(100, 143);
            this.NoticeEolCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NoticeEolCheckBox.Name = "NoticeEolCheckBox";
            this.NoticeEolCheckBox.Size = new System.Drawing.Size(323, 22);
            this.NoticeEolCheckBox.TabIndex = 8;
            this.NoticeEolCheckBox.Text = "Milaria シリーズの更新";
            this.NoticeEolCheckBox.UseVisualStyleBackColor = true;
            // 
            // NoticeCheckBox
            // 
            this.NoticeCheckBox.AutoSize = true;
            this.NoticeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "Notice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NoticeCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoticeCheckBox.Location = new System.Drawing.Point(83, 115);
            this.NoticeCheckBox.Name = "NoticeCheckBox";
            this.NoticeCheckBox.Size = new System.Drawing.Size(340, 22);
            this.NoticeCheckBox.TabIndex = 7;
            this.NoticeCheckBox.Text = "通知機能を有効化";
            this.NoticeCheckBox.UseVisualStyleBackColor = true;
            // 
            // AutoUpdateCheckBox
            // 
            this.AutoUpdateCheckBox.AutoSize = true;
            this.AutoUpdateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "AutoUpdate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AutoUpdateCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoUpdateCheckBox.Location = new System.Drawing.Point(83, 87);
            this.AutoUpdateCheckBox.Name = "AutoUpdateCheckBox";
            this.AutoUpdateCheckBox.Size = new System.Drawing.Size(340, 22);
            this.AutoUpdateCheckBox.TabIndex = 6;
            this.AutoUpdateCheckBox.Text = "自動アップデート機能を有効化";
            this.AutoUpdateCheckBox.UseVisualStyleBackColor = true;
            // 
            // MinimizeCheckBox
            // 
            this.MinimizeCheckBox.AutoSize = true;
            this.MinimizeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "StartupMinimize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MinimizeCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MinimizeCheckBox.Location = new System.Drawing.Point(83, 59);
            this.MinimizeCheckBox.Name = "MinimizeCheckBox";
            this.MinimizeCheckBox.Size = new System.Drawing.Size(340, 22);
            this.MinimizeCheckBox.TabIndex = 5;
            this.MinimizeCheckBox.Text = "アプリケーション起動時に最小化";
            this.MinimizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // ViewLabel
            // 
            this.ViewLabel.AutoSize = true;
            this.ViewLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewLabel.Location = new System.Drawing.Point(3, 3);
            this.ViewLabel.Margin = new System.Windows.Forms.Padding(3);
            this.ViewLabel.Name = "ViewLabel";
            this.ViewLabel.Size = new System.Drawing.Size(74, 22);
            this.ViewLabel.TabIndex = 0;
            this.ViewLabel.Text = "表示方法";
            this.ViewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ViewComboBox
            // 
            this.ViewComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.SettingBindingSource, "View", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ViewComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewComboBox.FormattingEnabled = true;
            this.ViewComboBox.Location = new System.Drawing.Point(83, 3);
            this.ViewComboBox.Name = "ViewComboBox";
            this.ViewComboBox.Size = new System.Drawing.Size(340, 23);
            this.ViewComboBox.TabIndex = 1;
            // 
            // ActionLabel
            // 
            this.ActionLabel.AutoSize = true;
            this.ActionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActionLabel.Location = new System.Drawing.Point(3, 31);
            this.ActionLabel.Margin = new System.Windows.Forms.Padding(3);
            this.ActionLabel.Name = "ActionLabel";
            this.ActionLabel.Size = new System.Drawing.Size(74, 22);
            this.ActionLabel.TabIndex = 2;
            this.ActionLabel.Text = "動作";
            this.ActionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StartupCheckBox
            // 
            this.StartupCheckBox.AutoSize = true;
            this.StartupCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingBindingSource, "Startup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.StartupCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartupCheckBox.Location = new System.Drawing.Point(83, 31);
            this.StartupCheckBox.Name = "StartupCheckBox";
            this.StartupCheckBox.Size = new System.Drawing.Size(340, 22);
            this.StartupCheckBox.TabIndex = 3;
            this.StartupCheckBox.Text = "コンピューター起動時に実行";
            this.StartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // ReserveLabel
            // 
            this.ReserveLabel.AutoSize = true;
            this.ReserveLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReserveLabel.Location = new System.Drawing.Point(1, 57);
            this.ReserveLabel.Margin = new System.Windows.Forms.Padding(1);
            this.ReserveLabel.Name = "ReserveLabel";
            this.GeneralSettingPanel.SetRowSpan(this.ReserveLabel, 6);
            this.ReserveLabel.Size = new System.Drawing.Size(78, 166);
            this.ReserveLabel.TabIndex = 4;
            // 
            // VersionTabPage
            // 
            this.VersionTabPage.Controls.Add(this.VersionPanel);
            this.VersionTabPage.Location = new System.Drawing.Point(4, 24);
            this.VersionTabPage.Name = "VersionTabPage";
            this.VersionTabPage.Padding = new System.Windows.Forms.Padding(20);
            this.VersionTabPage.Size = new System.Drawing.Size(432, 310);
            this.VersionTabPage.TabIndex = 1;
            this.VersionTabPage.Text = "バージョン情報";
            this.VersionTabPage.UseVisualStyleBackColor = true;
            // 
            // VersionPanel
            // 
            this.VersionPanel.Copyright = "Copyright © 2010 ZennoNia, Inc.";
            this.VersionPanel.DataBindings.Add(new System.Windows.Forms.Binding("Uri", this.SettingBindingSource, "Uri", true));
            this.VersionPanel.DataBindings.Add(new System.Windows.Forms.Binding("Version", this.SettingBindingSource, "Version", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.VersionPanel.Description = "";
            this.VersionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VersionPanel.Image = ((System.Drawing.Image)(resources.GetObject("VersionPanel.Image")));
            this.VersionPanel.Location = new System.Drawing.Point(20, 20);
            this.VersionPanel.Name = "VersionPanel";
            this.VersionPanel.OneLine = true;
            this.VersionPanel.Product = "MilariaWidget";
            this.VersionPanel.Size = new System.Drawing.Size(392, 270);
            this.VersionPanel.TabIndex = 0;
            this.VersionPanel.Uri = null;
            this.VersionPanel.Version = "1.0.0 (64bit)";
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.ExitButton);
            this.ButtonPanel.Controls.Add(this.ApplyButton);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.ButtonPanel.Location = new System.Drawing.Point(12, 363);
            this.ButtonPanel.Margin = new System.Windows.Forms.Padding(12);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(440, 36);
            this.ButtonPanel.TabIndex = 0;
            // 
            // ExitButton
            // 
            this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitButton.Location = new System.Drawing.Point(317, 3);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(120, 30);
            this.ExitButton.TabIndex = 0;
            this.ExitButton.Text = "キャンセル";
            this.ExitButton.UseVisualStyleBackColor = true;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(191, 3);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(120, 30);
            this.ApplyButton.TabIndex = 1;
            this.ApplyButton.Text = "OK";
            this.ApplyButton.UseVisualStyleBackColor = true;
            // 
            // SettingWindow
            // 
            this.AcceptButton = this.ApplyButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.ExitButton;
            this.ClientSize = new System.Drawing.Size(464, 411);
            this.Controls.Add(this.RootPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 420);
            this.Name = "SettingWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MilariaWidget 設定";
            this.TopMost = true;
            this.RootPanel.ResumeLayout(false);
            this.SettingTabPanel.ResumeLayout(false);
            this.GeneralTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SettingBindingSource)).EndInit();
            this.GeneralSettingPanel.ResumeLayout(false);
            this.GeneralSettingPanel.PerformLayout();
            this.VersionTabPage.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel RootPanel;
        private System.Windows.Forms.FlowLayoutPanel ButtonPanel;
        private Forms.Controls.Button ExitButton;
        private Forms.Controls.Button ApplyButton;
        private System.Windows.Forms.BindingSource SettingBindingSource;
        private System.Windows.Forms.TabControl SettingTabPanel;
        private System.Windows.Forms.TabPage GeneralTabPage;
        private Forms.Controls.TableLayoutPanel GeneralSettingPanel;
        private System.Windows.Forms.ComboBox NoticeLocationComboBox;
        private System.Windows.Forms.Label NoticeLocationLabel;
        private System.Windows.Forms.CheckBox NoticeHotNewsCheckBox;
        private System.Windows.Forms.CheckBox NoticeNewsCheckBox;
        private System.Windows.Forms.CheckBox NoticeEolCheckBox;
        private System.Windows.Forms.CheckBox NoticeCheckBox;
        private System.Windows.Forms.CheckBox AutoUpdateCheckBox;
        private System.Windows.Forms.CheckBox MinimizeCheckBox;
        private System.Windows.Forms.Label ViewLabel;
        private System.Windows.Forms.ComboBox ViewComboBox;
        private System.Windows.Forms.Label ActionLabel;
        private System.Windows.Forms.CheckBox StartupCheckBox;
        private System.Windows.Forms.Label ReserveLabel;
        private System.Windows.Forms.TabPage VersionTabPage;
        private Forms.Controls.VersionControl VersionPanel;
    }
}
