namespace Milaria.Services.Widgets.App.Browser
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.RootPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SettingsPanel = new Milaria.Forms.SettingsControl();
            this.SettingsTabControl = new System.Windows.Forms.TabControl();
            this.GeneralTabPage = new System.Windows.Forms.TabPage();
            this.GeneralPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.StartupCheckBox = new System.Windows.Forms.CheckBox();
            this.SettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MinimizeStartupCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.NotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.NotifyNewsCheckBox = new System.Windows.Forms.CheckBox();
            this.NewsSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NotifyWeatherCheckBox = new System.Windows.Forms.CheckBox();
            this.WeatherSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NotifyClockCheckBox = new System.Windows.Forms.CheckBox();
            this.ClockSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.WeatherTabPage = new System.Windows.Forms.TabPage();
            this.WeatherPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.WeatherPrefectureLabel = new System.Windows.Forms.Label();
            this.WeatherPrefectureComboBox = new System.Windows.Forms.ComboBox();
            this.WeatherCityLabel = new System.Windows.Forms.Label();
            this.WeatherCityComboBox = new System.Windows.Forms.ComboBox();
            this.ClockTabPage = new System.Windows.Forms.TabPage();
            this.ClockPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ClockServerLabel = new System.Windows.Forms.Label();
            this.ClockServerTextBox = new System.Windows.Forms.TextBox();
            this.ClockThresholdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ClockThresholdLabel = new System.Windows.Forms.Label();
            this.VersionTabPage = new System.Windows.Forms.TabPage();
            this.FooterPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.RootPanel.SuspendLayout();
            this.SettingsPanel.SuspendLayout();
            this.SettingsTabControl.SuspendLayout();
            this.GeneralTabPage.SuspendLayout();
            this.GeneralPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewsSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeatherSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClockSettingsBindingSource)).BeginInit();
            this.WeatherTabPage.SuspendLayout();
            this.WeatherPanel.SuspendLayout();
            this.ClockTabPage.SuspendLayout();
            this.ClockPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClockThresholdNumericUpDown)).BeginInit();
            this.FooterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RootPanel
            // 
            this.RootPanel.ColumnCount = 1;
            this.RootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.Controls.Add(this.SettingsPanel, 0, 0);
            this.RootPanel.Controls.Add(this.FooterPanel, 0, 1);
            this.RootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RootPanel.Location = new System.Drawing.Point(0, 0);
            this.RootPanel.Name = "RootPanel";
            this.RootPanel.RowCount = 2;
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.RootPanel.Size = new System.Drawing.Size(404, 361);
            this.RootPanel.TabIndex = 0;
            // 
            // SettingsPanel
            // 
            this.SettingsPanel.Controls.Add(this.SettingsTabControl);
            this.SettingsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsPanel.Location = new System.Drawing.Point(3, 3);
            this.SettingsPanel.Name = "SettingsPanel";
            this.SettingsPanel.Padding = new System.Windows.Forms.Padding(8);
            this.SettingsPanel.Size = new System.Drawing.Size(398, 305);
            this.SettingsPanel.TabIndex = 0;
            // 
            // SettingsTabControl
            // 
            this.SettingsTabControl.Controls.Add(this.GeneralTabPage);
            this.SettingsTabControl.Controls.Add(this.WeatherTabPage);
            this.SettingsTabControl.Controls.Add(this.ClockTabPage);
            this.SettingsTabControl.Controls.Add(this.VersionTabPage);
            this.SettingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsTabControl.Location = new System.Drawing.Point(8, 8);
            this.SettingsTabControl.Name = "SettingsTabControl";
            this.SettingsTabControl.SelectedIndex = 0;
            this.SettingsTabControl.Size = new System.Drawing.Size(382, 289);
            this.SettingsTabControl.TabIndex = 0;
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.GeneralPanel);
            this.GeneralTabPage.Location = new System.Drawing.Point(4, 24);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.Padding = new System.Windows.Forms.Padding(12);
            this.GeneralTabPage.Size = new System.Drawing.Size(374, 261);
            this.GeneralTabPage.TabIndex = 0;
            this.GeneralTabPage.Text = "一般";
            this.GeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // GeneralPanel
            // 
            this.GeneralPanel.AutoScroll = true;
            this.GeneralPanel.Controls.Add(this.StartupCheckBox);
            this.GeneralPanel.Controls.Add(this.MinimizeStartupCheckBox);
            this.GeneralPanel.Controls.Add(this.AutoUpdateCheckBox);
            this.GeneralPanel.Controls.Add(this.NotifyCheckBox);
            this.GeneralPanel.Controls.Add(this.NotifyNewsCheckBox);
            this.GeneralPanel.Controls.Add(this.NotifyWeatherCheckBox);
            this.GeneralPanel.Controls.Add(this.NotifyClockCheckBox);
            this.GeneralPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GeneralPanel.Location = new System.Drawing.Point(12, 12);
            this.GeneralPanel.Name = "GeneralPanel";
            this.GeneralPanel.Size = new System.Drawing.Size(350, 237);
            this.GeneralPanel.TabIndex = 0;
            // 
            // StartupCheckBox
            // 
            this.StartupCheckBox.AutoSize = true;
            this.StartupCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingsBindingSource, "Startup", true));
            this.GeneralPanel.SetFlowBreak(this.StartupCheckBox, true);
            this.StartupCheckBox.Location = new System.Drawing.Point(3, 3);
            this.StartupCheckBox.Name = "StartupCheckBox";
            this.StartupCheckBox.Size = new System.Drawing.Size(166, 19);
            this.StartupCheckBox.TabIndex = 0;
            this.StartupCheckBox.Text = "コンピュータ起動時に実行する";
            this.StartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // SettingsBindingSource
            // 
            this.SettingsBindingSource.DataSource = typeof(Settings);
            // 
            // MinimizeStartupCheckBox
            // 
            this.MinimizeStartupCheckBox.AutoSize = true;
            this.MinimizeStartupCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingsBindingSource, "MinimizeStartup", true));
            this.GeneralPanel.SetFlowBreak(this.MinimizeStartupCheckBox, true);
            this.MinimizeStartupCheckBox.Location = new System.Drawing.Point(3, 28);
            this.MinimizeStartupCheckBox.Name = "MinimizeStartupCheckBox";
            this.MinimizeStartupCheckBox.Size = new System.Drawing.Size(195, 19);
            this.MinimizeStartupCheckBox.TabIndex = 1;
            this.MinimizeStartupCheckBox.Text = "アプリケーション起動時に最小化する";
            this.MinimizeStartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // AutoUpdateCheckBox
            // 
            this.AutoUpdateCheckBox.AutoSize = true;
            this.AutoUpdateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingsBindingSource, "AutoUpdate", true));
            this.GeneralPanel.SetFlowBreak(this.AutoUpdateCheckBox, true);
            this.AutoUpdateCheckBox.Location = new System.Drawing.Point(3, 53);
            this.AutoUpdateCheckBox.Name = "AutoUpdateCheckBox";
            this.AutoUpdateCheckBox.Size = new System.Drawing.Size(188, 19);
            this.AutoUpdateCheckBox.TabIndex = 2;
            this.AutoUpdateCheckBox.Text = "自動アップデート機能を有効にする";
            this.AutoUpdateCheckBox.UseVisualStyleBackColor = true;
            // 
            // NotifyCheckBox
            // 
            this.NotifyCheckBox.AutoSize = true;
            this.NotifyCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SettingsBindingSource, "Notification", true));
            this.GeneralPanel.SetFlowBreak(this.NotifyCheckBox, true);
            this.NotifyCheckBox.Location = new System.Drawing.Point(3, 78);
            this.NotifyCheckBox.Name = "NotifyCheckBox";
            this.NotifyCheckBox.Size = new System.Drawing.Size(135, 19);
            this.NotifyCheckBox.TabIndex = 3;
            this.NotifyCheckBox.Text = "通知機能を有効にする";
            this.NotifyCheckBox.UseVisualStyleBackColor = true;
            // 
            // NotifyNewsCheckBox
            // 
            this.NotifyNewsCheckBox.AutoSize = true;
            this.NotifyNewsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.NewsSettingsBindingSource, "Notification", true));
            this.GeneralPanel.SetFlowBreak(this.NotifyNewsCheckBox, true);
            this.NotifyNewsCheckBox.Location = new System.Drawing.Point(20, 103);
            this.NotifyNewsCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NotifyNewsCheckBox.Name = "NotifyNewsCheckBox";
            this.NotifyNewsCheckBox.Size = new System.Drawing.Size(86, 19);
            this.NotifyNewsCheckBox.TabIndex = 4;
            this.NotifyNewsCheckBox.Text = "新着ニュース";
            this.NotifyNewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // NewsSettingsBindingSource
            // 
            this.NewsSettingsBindingSource.DataSource = typeof(NewsSettings);
            // 
            // NotifyWeatherCheckBox
            // 
            this.NotifyWeatherCheckBox.AutoSize = true;
            this.NotifyWeatherCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.WeatherSettingsBindingSource, "Notification", true));
            this.GeneralPanel.SetFlowBreak(this.NotifyWeatherCheckBox, true);
            this.NotifyWeatherCheckBox.Location = new System.Drawing.Point(20, 128);
            this.NotifyWeatherCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NotifyWeatherCheckBox.Name = "NotifyWeatherCheckBox";
            this.NotifyWeatherCheckBox.Size = new System.Drawing.Size(74, 19);
            this.NotifyWeatherCheckBox.TabIndex = 5;
            this.NotifyWeatherCheckBox.Text = "天気予報";
            this.NotifyWeatherCheckBox.UseVisualStyleBackColor = true;
            // 
            // WeatherSettingsBindingSource
            // 
            this.WeatherSettingsBindingSource.DataSource = typeof(WeatherSettings);
            // 
            // NotifyClockCheckBox
            // 
            this.NotifyClockCheckBox.AutoSize = true;
            this.NotifyClockCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.ClockSettingsBindingSource, "Notification", true));
            this.GeneralPanel.SetFlowBreak(this.NotifyClockCheckBox, true);
            this.NotifyClockCheckBox.Location = new System.Drawing.Point(20, 153);
            this.NotifyClockCheckBox.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.NotifyClockCheckBox.Name = "NotifyClockCheckBox";
            this.NotifyClockCheckBox.Size = new System.Drawing.Size(82, 19);
            this.NotifyClockCheckBox.TabIndex = 6;
            this.NotifyClockCheckBox.Text = "時刻合わせ";
            this.NotifyClockCheckBox.UseVisualStyleBackColor = true;
            // 
            // ClockSettingsBindingSource
            // 
            this.ClockSettingsBindingSource.DataSource = typeof(ClockSettings);
            // 
            // WeatherTabPage
            // 
            this.WeatherTabPage.Controls.Add(this.WeatherPanel);
            this.WeatherTabPage.Location = new System.Drawing.Point(4, 24);
            this.WeatherTabPage.Name = "WeatherTabPage";
            this.WeatherTabPage.Padding = new System.Windows.Forms.Padding(12);
            this.WeatherTabPage.Size = new System.Drawing.Size(374, 261);
            this.WeatherTabPage.TabIndex = 1;
            this.WeatherTabPage.Text = "天気";
            this.WeatherTabPage.UseVisualStyleBackColor = true;
            // 
            // WeatherPanel
            // 
            this.WeatherPanel.AutoScroll = true;
            this.WeatherPanel.Controls.Add(this.WeatherPrefectureLabel);
            this.WeatherPanel.Controls.Add(this.WeatherPrefectureComboBox);
            this.WeatherPanel.Controls.Add(this.WeatherCityLabel);
            this.WeatherPanel.Controls.Add(this.WeatherCityComboBox);
            this.WeatherPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WeatherPanel.Location = new System.Drawing.Point(12, 12);
            this.WeatherPanel.Name = "WeatherPanel";
            this.WeatherPanel.Size = new System.Drawing.Size(350, 237);
            this.WeatherPanel.TabIndex = 0;
            // 
            // WeatherPrefectureLabel
            // 
            this.WeatherPrefectureLabel.Location = new System.Drawing.Point(3, 0);
            this.WeatherPrefectureLabel.Name = "WeatherPrefectureLabel";
            this.WeatherPrefectureLabel.Size = new System.Drawing.Size(70, 25);
            this.WeatherPrefectureLabel.TabIndex = 0;
            this.WeatherPrefectureLabel.Text = "地域";
            this.WeatherPrefectureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WeatherPrefectureComboBox
            // 
            this.WeatherPrefectureComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WeatherPanel.SetFlowBreak(this.WeatherPrefectureComboBox, true);
            this.WeatherPrefectureComboBox.FormattingEnabled = true;
            this.WeatherPrefectureComboBox.Location = new System.Drawing.Point(79, 3);
            this.WeatherPrefectureComboBox.Name = "WeatherPrefectureComboBox";
            this.WeatherPrefectureComboBox.Size = new System.Drawing.Size(260, 23);
            this.WeatherPrefectureComboBox.TabIndex = 1;
            // 
            // WeatherCityLabel
            // 
            this.WeatherCityLabel.Location = new System.Drawing.Point(3, 29);
            this.WeatherCityLabel.Name = "WeatherCityLabel";
            this.WeatherCityLabel.Size = new System.Drawing.Size(70, 25);
            this.WeatherCityLabel.TabIndex = 2;
            this.WeatherCityLabel.Text = "詳細地域";
            this.WeatherCityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WeatherCityComboBox
            // 
            this.WeatherCityComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.WeatherSettingsBindingSource, "Area", true));
            this.WeatherCityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WeatherCityComboBox.FormattingEnabled = true;
            this.WeatherCityComboBox.Location = new System.Drawing.Point(79, 32);
            this.WeatherCityComboBox.Name = "WeatherCityComboBox";
            this.WeatherCityComboBox.Size = new System.Drawing.Size(260, 23);
            this.WeatherCityComboBox.TabIndex = 3;
            // 
            // ClockTabPage
            // 
            this.ClockTabPage.Controls.Add(this.ClockPanel);
            this.ClockTabPage.Location = new System.Drawing.Point(4, 24);
            this.ClockTabPage.Name = "ClockTabPage";
            this.ClockTabPage.Padding = new System.Windows.Forms.Padding(12);
            this.ClockTabPage.Size = new System.Drawing.Size(374, 261);
            this.ClockTabPage.TabIndex = 2;
            this.ClockTabPage.Text = "時刻合わせ";
            this.ClockTabPage.UseVisualStyleBackColor = true;
            // 
            // ClockPanel
            // 
            this.ClockPanel.AutoScroll = true;
            this.ClockPanel.Controls.Add(this.ClockServerLabel);
            this.ClockPanel.Controls.Add(this.ClockServerTextBox);
            this.ClockPanel.Controls.Add(this.ClockThresholdNumericUpDown);
            this.ClockPanel.Controls.Add(this.ClockThresholdLabel);
            this.ClockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClockPanel.Location = new System.Drawing.Point(12, 12);
            this.ClockPanel.Name = "ClockPanel";
            this.ClockPanel.Size = new System.Drawing.Size(350, 237);
            this.ClockPanel.TabIndex = 0;
            // 
            // ClockServerLabel
            // 
            this.ClockServerLabel.Location = new System.Drawing.Point(3, 0);
            this.ClockServerLabel.Name = "ClockServerLabel";
            this.ClockServerLabel.Size = new System.Drawing.Size(70, 25);
            this.ClockServerLabel.TabIndex = 0;
            this.ClockServerLabel.Text = "NTP サーバ";
            this.ClockServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ClockServerTextBox
            // 
            this.ClockServerTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.ClockSettingsBindingSource, "Server", true));
            this.ClockPanel.SetFlowBreak(this.ClockServerTextBox, true);
            this.ClockServerTextBox.Location = new System.Drawing.Point(79, 3);
            this.ClockServerTextBox.Name = "ClockServerTextBox";
            this.ClockServerTextBox.Size = new System.Drawing.Size(268, 23);
            this.ClockServerTextBox.TabIndex = 1;
            // 
            // ClockThresholdNumericUpDown
            // 
            this.ClockThresholdNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ClockSettingsBindingSource, "Threshold", true));
            this.ClockThresholdNumericUpDown.Location = new System.Drawing.Point(3, 32);
            this.ClockThresholdNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.ClockThresholdNumericUpDown.Name = "ClockThresholdNumericUpDown";
            this.ClockThresholdNumericUpDown.Size = new System.Drawing.Size(100, 23);
            this.ClockThresholdNumericUpDown.TabIndex = 2;
            this.ClockThresholdNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ClockThresholdNumericUpDown.ThousandsSeparator = true;
            // 
            // ClockThresholdLabel
            // 
            this.ClockThresholdLabel.Location = new System.Drawing.Point(109, 29);
            this.ClockThresholdLabel.Name = "ClockThresholdLabel";
            this.ClockThresholdLabel.Size = new System.Drawing.Size(200, 25);
            this.ClockThresholdLabel.TabIndex = 3;
            this.ClockThresholdLabel.Text = "ミリ秒以上の場合通知する";
            this.ClockThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VersionTabPage
            // 
            this.VersionTabPage.Location = new System.Drawing.Point(4, 24);
            this.VersionTabPage.Name = "VersionTabPage";
            this.VersionTabPage.Padding = new System.Windows.Forms.Padding(20, 20, 0, 0);
            this.VersionTabPage.Size = new System.Drawing.Size(374, 261);
            this.VersionTabPage.TabIndex = 3;
            this.VersionTabPage.Text = "バージョン情報";
            this.VersionTabPage.UseVisualStyleBackColor = true;
            // 
            // FooterPanel
            // 
            this.FooterPanel.Controls.Add(this.ApplyButton);
            this.FooterPanel.Controls.Add(this.ExitButton);
            this.FooterPanel.Controls.Add(this.SaveButton);
            this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FooterPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.FooterPanel.Location = new System.Drawing.Point(0, 311);
            this.FooterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FooterPanel.Name = "FooterPanel";
            this.FooterPanel.Padding = new System.Windows.Forms.Padding(6);
            this.FooterPanel.Size = new System.Drawing.Size(404, 50);
            this.FooterPanel.TabIndex = 1;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(289, 9);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(100, 30);
            this.ApplyButton.TabIndex = 0;
            this.ApplyButton.Text = "適用";
            this.ApplyButton.UseVisualStyleBackColor = true;
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(183, 9);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(100, 30);
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Text = "キャンセル";
            this.ExitButton.UseVisualStyleBackColor = true;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(77, 9);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(100, 30);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "OK";
            this.SaveButton.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(404, 361);
            this.Controls.Add(this.RootPanel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 250);
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MilariaWidget 設定";
            this.RootPanel.ResumeLayout(false);
            this.SettingsPanel.ResumeLayout(false);
            this.SettingsTabControl.ResumeLayout(false);
            this.GeneralTabPage.ResumeLayout(false);
            this.GeneralPanel.ResumeLayout(false);
            this.GeneralPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewsSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeatherSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClockSettingsBindingSource)).EndInit();
            this.WeatherTabPage.ResumeLayout(false);
            this.WeatherPanel.ResumeLayout(false);
            this.ClockTabPage.ResumeLayout(false);
            this.ClockPanel.ResumeLayout(false);
            this.ClockPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClockThresholdNumericUpDown)).EndInit();
            this.FooterPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel RootPanel;
        private Milaria.Forms.SettingsControl SettingsPanel;
        private System.Windows.Forms.TabControl SettingsTabControl;
        private System.Windows.Forms.TabPage GeneralTabPage;
        private System.Windows.Forms.TabPage WeatherTabPage;
        private System.Windows.Forms.TabPage ClockTabPage;
        private System.Windows.Forms.TabPage VersionTabPage;
        private System.Windows.Forms.FlowLayoutPanel FooterPanel;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.FlowLayoutPanel GeneralPanel;
        private System.Windows.Forms.CheckBox StartupCheckBox;
        private System.Windows.Forms.CheckBox AutoUpdateCheckBox;
        private System.Windows.Forms.CheckBox NotifyCheckBox;
        private System.Windows.Forms.CheckBox NotifyNewsCheckBox;
        private System.Windows.Forms.CheckBox NotifyWeatherCheckBox;
        private System.Windows.Forms.CheckBox NotifyClockCheckBox;
        private System.Windows.Forms.FlowLayoutPanel WeatherPanel;
        private System.Windows.Forms.Label WeatherPrefectureLabel;
        private System.Windows.Forms.ComboBox WeatherPrefectureComboBox;
        private System.Windows.Forms.Label WeatherCityLabel;
        private System.Windows.Forms.ComboBox WeatherCityComboBox;
        private System.Windows.Forms.FlowLayoutPanel ClockPanel;
        private System.Windows.Forms.Label ClockServerLabel;
        private System.Windows.Forms.TextBox ClockServerTextBox;
        private System.Windows.Forms.NumericUpDown ClockThresholdNumericUpDown;
        private System.Windows.Forms.Label ClockThresholdLabel;
        private System.Windows.Forms.BindingSource SettingsBindingSource;
        private System.Windows.Forms.BindingSource ClockSettingsBindingSource;
        private System.Windows.Forms.BindingSource NewsSettingsBindingSource;
        private System.Windows.Forms.BindingSource WeatherSettingsBindingSource;
        private System.Windows.Forms.CheckBox MinimizeStartupCheckBox;
    }
}
