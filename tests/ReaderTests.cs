/*
 * Drives the reader window in-process. The Reader helper seeds settings and builds MainForm,
 * MainPresenter, the messenger and the event aggregator as the program joins them. It then shows
 * the form and waits for the side menu's web pane to load. Tests click caption, category and menu
 * items, follow links or send keys, then check the stored settings, the menu pane's page and the
 * main web pane. A second SettingsFolder is loaded to see what reached storage, and
 * Views.Configure swaps the view factory to catch dialogs, being restored in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Services.Clock.Forms;
using Milaria.Services.Widgets;
using Milaria.Services.Widgets.App.Browser;
using Xunit;

namespace Milaria.Tests
{
    /// The reader as Program joins it, shown on the test thread.
    sealed class Reader : IDisposable
    {
        public Reader(Action<Services.Widgets.Settings> setup = null, string[] args = null, bool server = false)
        {
            // Starts from an empty settings key so values from an earlier test can't leak in.
            Registry.CurrentUser.DeleteSubKeyTree(Milaria.Tests.Tray.Root, false);
            // This folder is saved before MainForm exists, so setup's values are what the form and
            // presenter load at start.
            var seed = new SettingsFolder(typeof(MainForm).Assembly);
            setup?.Invoke(seed.Value);
            seed.Save();
            // Each reader gets its own IPC port, so the messengers of different tests don't meet.
            Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", Loopback.FreePort().ToString());
            // Created first, on the same channel and port, to stand in for the tasktray in
            // TasktrayCommands_ShowAndBrowse.
            if (server) Tray = new Messenger<IEnumerable<string>>("milaria/widget");

            Settings  = new SettingsFolder(typeof(MainForm).Assembly);
            Events    = new EventAggregator();
            View      = new MainForm(args ?? new string[0]) { Aggregator = Events };
            Messenger = new Messenger<IEnumerable<string>>("milaria/widget");
            Presenter = new MainPresenter(View, Messenger, Settings, Events);
            View.Show();
            // The menu pane has a URL only after the presenter's first navigation, so every test
            // starts from a loaded page.
            Assert.True(Ui.WaitFor(() => Menu.Created && MenuWeb.Url != null));
        }

        public SettingsFolder Settings { get; }
        public EventAggregator Events { get; }
        public MainForm View { get; }
        public Messenger<IEnumerable<string>> Messenger { get; }
        public Messenger<IEnumerable<string>> Tray { get; }
        public MainPresenter Presenter { get; }

        public SideMenu Menu => (SideMenu)View.MenuView;
        public WebControl MenuWeb => (WebControl)Menu.WebView;
        public WebControl Web => (WebControl)View.WebView;
        /// <summary>
        /// Drops the query so tests compare only the page, e.g. ".../app/news.html".
        /// </summary>
        public string Page => MenuWeb.Url?.GetLeftPart(UriPartial.Path);

        /// <summary>
        /// Finds a category button by its content type through the side menu's private _category
        /// field.
        /// </summary>
        public ContentButton Button(ContentType type) =>
            Ui.Field<Control>(Menu, "_category").Controls.OfType<ContentButton>().First(x => x.ContentType == type);

        public void Dispose()
        {
            View.Dispose();
        }
    }

    public class ReaderTests
    {
        [Fact]
        public void Start_AtStoredBoundsRunningItsArguments()
        {
            // Stored bounds (40, 50, 700, 450) and the arguments "Show clock" are given together;
            // the arguments run as a command once the form is up.
            using (var r = new Reader(x => { x.Location = new Point(40, 50); x.Size = new Size(700, 450); }, new[] { "Show", "clock" }))
            {
                Assert.Equal(new Rectangle(40, 50, 700, 450), r.View.Bounds);
                // Waits because the command is handled after the form was shown.
                Assert.True(Ui.WaitFor(() => r.Settings.Value.ContentType == ContentType.Clock));
                Assert.True(Ui.WaitFor(() => r.Menu.Panel2.Controls.Contains((Control)r.Menu.ClockView)));
            }
        }

        [Fact]
        public void Bounds_AndViewModeAreSaved()
        {
            using (var r = new Reader(x => x.Size = new Size(700, 450)))
            {
                // Moving and resizing are saved without closing the form; the pump lets the save
                // run.
                r.View.Location = new Point(30, 35);
                r.View.Size = new Size(300, 400);
                Ui.Pump(200);
                var saved = new SettingsFolder(typeof(MainForm).Assembly);
                saved.Load();
                Assert.Equal(new Rectangle(30, 35, 300, 400), new Rectangle(saved.Value.Location, saved.Value.Size));
                // At width 300 the window is in Mini mode and the side menu sits in the wrapper
                // panel; widened to 800 it is saved as Normal.
                Assert.Equal(ViewMode.Mini, saved.Value.ViewMode);
                Assert.Contains(r.Menu, Ui.Field<Control>(r.View, "WrapperPanel").Controls.Cast<Control>());

                r.View.Size = new Size(800, 400);
                Ui.Pump(200);
                saved.Load();
                Assert.Equal(ViewMode.Normal, saved.Value.ViewMode);
            }
        }

        [Fact]
        public void Caption_LogoCompactAndClose()
        {
            using (var r = new Reader(x => x.Size = new Size(700, 450)))
            {
                // The logo opens a page in the main web pane that carries the app version and a
                // utm_source tag.
                Ui.Find<FlatButton>(r.View, "LogoButton").PerformClick();
                Assert.StartsWith("https://s.vendor.example/?appver=", r.Web.Url.ToString());
                Assert.Contains("utm_source=milaria", r.Web.Url.Query);


                Ui.Find<FlatButton>(r.View, "CompactButton").PerformClick();
                // Compact asks for a restart: the exit code becomes Restart, the form closes and
                // Mini mode is saved for the next start.
                Assert.Equal((int)ExitCode.Restart, Environment.ExitCode);
                Assert.True(Ui.WaitFor(() => r.View.IsDisposed));
                var saved = new SettingsFolder(typeof(MainForm).Assembly);
                saved.Load();
                Assert.Equal(ViewMode.Mini, saved.Value.ViewMode);
                // Resets the process exit code, which every later test shares.
                Environment.ExitCode = 0;
            }
            using (var r = new Reader())
            {
                Ui.Find<FlatButton>(r.View, "ExitButton").PerformClick();
                Assert.True(Ui.WaitFor(() => r.View.IsDisposed));
            }
        }

        [Fact]
        public void CategoryButtons_ShowTheirPages()
        {
            using (var r = new Reader(x => x.Weather.AreaCode = 400010))
            {
                // Contents1 is the content checked at start.
                Assert.True(r.Button(ContentType.Contents1).Checked);
                // Contents1 comes last so the query check below sees its category.
                foreach (var type in new[] { ContentType.Contents2, ContentType.Contents3, ContentType.Contents4,
                    ContentType.Contents5, ContentType.Contents6, ContentType.Fortune, ContentType.Rss, ContentType.Contents1 })
                {
                    r.Button(type).PerformClick();
                    Assert.Equal(type, r.Settings.Value.ContentType);
                    // ToUri gives each type's page; only the path is compared, since the query
                    // carries per-type values.
                    Assert.Equal(type.ToUri().GetLeftPart(UriPartial.Path), r.Page);
                }
                Assert.Contains("category=contents1", r.MenuWeb.Url.Query);

                // Weather uses the stored area code, so 400010 becomes city=400010.
                r.Button(ContentType.Weather).PerformClick();
                Assert.Equal("https://news.vendor.example/app/weather2.html", r.Page);
                Assert.Contains("city=400010", r.MenuWeb.Url.Query);
                // The weather page is shown in the web pane, not in the clock view.
                Assert.Same(r.MenuWeb, r.Menu.Panel2.Controls[0]);
            }
        }

        [Fact]
        public void NewsTabs_SwitchTopicsAndRanking()
        {
            using (var r = new Reader(x => x.ContentType = ContentType.Contents4))
            {
                var news = Ui.Field<NewsPanel>(r.Menu, "_news");
                Ui.Field<NewsButton>(news, "_ranking").PerformClick();
                // ContentType is a flag set: Ranking is or-ed onto the category rather than
                // replacing it.
                Assert.Equal(ContentType.Contents4 | ContentType.Ranking, r.Settings.Value.ContentType);
                Assert.Contains("category=contents4&data=ranking", r.MenuWeb.Url.Query);

                // Switching category keeps the ranking tab, so contents2 shows with data=ranking.
                r.Button(ContentType.Contents2).PerformClick();
                Assert.Contains("category=contents2&data=ranking", r.MenuWeb.Url.Query);
                Ui.Field<NewsButton>(news, "_topics").PerformClick();
                Assert.Contains("category=contents2&data=topics", r.MenuWeb.Url.Query);
            }
        }

        [Fact]
        public void OthersMenu_ClockHelpAndSettings()
        {
            var shown = 0;
            // The factory counts settings windows instead of showing one.
            Views.Configure(new SettingsFactory(() => ++shown));
            try
            {
                using (var r = new Reader())
                {
                    // The "others" context menu is reached through private fields of the category
                    // panel.
                    var menu = Ui.Field<ContentContextMenu>(Ui.Field<Control>(r.Menu, "_category"), "_context");
                    menu.GetMenu(ContentType.Clock).PerformClick();
                    Assert.Equal(ContentType.Clock, r.Settings.Value.ContentType);
                    Assert.Contains((Control)r.Menu.ClockView, r.Menu.Panel2.Controls.Cast<Control>());

                    menu.GetMenu(ContentType.Welcome).PerformClick();
                    Assert.Equal("https://news.vendor.example/app/welcome.html", r.Page);

                    // Settings only opens a window; the content type stays Welcome.
                    menu.GetMenu(ContentType.Settings).PerformClick();
                    Assert.Equal(1, shown);
                    Assert.Equal(ContentType.Welcome, r.Settings.Value.ContentType);
                }
            }
            finally { Views.Configure(new ViewFactory()); }
        }

        /// <summary>
        /// Counts settings dialogs and collects web view addresses instead of opening either.
        /// </summary>
        class SettingsFactory : ViewFactory
        {
            public SettingsFactory(Action shown) { _shown = shown; }
            public override void ShowSettingsView(SettingsFolder settings, IAggregator events) => _shown();
            public override void ShowWebView(Uri uri) => Opened.Add(uri);
            public List<Uri> Opened { get; } = new List<Uri>();
            private readonly Action _shown;
        }

        [Fact]
        public void ClockPanel_ShowsTheNtpOffsetAndSyncs()
        {
            var data = Loopback.TempFolder();
            // The clock sync log is written under XDG_DATA_HOME, so here it goes to the temp
            // folder; the variable is cleared at the end.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            // The NTP server answers 30 seconds behind, so the local clock reads as about 30
            // seconds ahead.
            using (var ntp = new Servers.NtpServer(0, TimeSpan.FromSeconds(-30)))
            {
                ntp.Start();
                using (var r = new Reader(x => { x.ContentType = ContentType.Clock; x.Clock.Server = $"127.0.0.1:{ntp.Port}"; }))
                {
                    var offset = Ui.Find<Label>((Control)r.Menu.ClockView, "OffsetLabel");
                    // Accepts 29.x or 30.x, since the measured offset can fall just under 30
                    // seconds.
                    Assert.True(Ui.WaitFor(() => offset.Text.StartsWith("時計が 29.") || offset.Text.StartsWith("時計が 30.")));
                    Assert.EndsWith("進み", offset.Text);

                    Ui.Find<FlatButton>((Control)r.Menu.ClockView, "SyncButton").PerformClick();
                    var log = Path.Combine(data, "ZennoNia", "MilariaNews", "Log", "MilariaClockSync.log");
                    // Waits for a complete last line before reading it.
                    Assert.True(Ui.WaitFor(() => File.Exists(log) && File.ReadAllText(log).EndsWith("\n")));
                    Assert.EndsWith($"/s 127.0.0.1:{ntp.Port}", File.ReadAllText(log).Trim());
                }
            }
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        }

        [Fact]
        public void Links_OpenInThePaneAndNewWindowsRunAsCommands()
        {
            using (var r = new Reader())
            {
                // A link followed from the menu pane with true opens in the main pane with a
                // tracking query (utm_medium=normal) and leaves the menu page unchanged.
                r.MenuWeb.Follow("https://news.vendor.example/a/5.html", true);
                Assert.StartsWith("https://news.vendor.example/a/5.html?", r.Web.Url.ToString());
                Assert.Contains("utm_medium=normal", r.Web.Url.Query);
                Assert.Equal("https://news.vendor.example/app/news.html", r.Page);

                r.MenuWeb.Follow("cmd://show/fortune", true);
                Assert.Equal(ContentType.Fortune, r.Settings.Value.ContentType);

                // Followed with false from the main pane, the URL gets no added query.
                r.Web.Follow("https://news.vendor.example/a/6.html", false);
                Assert.Equal("https://news.vendor.example/a/6.html", r.Web.Url.ToString());
                // Script alerts are answered with OK.
                Assert.Equal(DialogResult.OK, r.Web.ShowMessage("alert"));
            }
            var factory = new SettingsFactory(() => { });
            Views.Configure(factory);
            try
            {
                // In Mini mode the main web pane is not shown, so the link goes to the factory's
                // web view.
                using (var r = new Reader(x => x.ViewMode = ViewMode.Mini))
                {
                    r.View.Size = new Size(300, 400);
                    r.MenuWeb.Follow("https://news.vendor.example/a/7.html", true);
                    Assert.StartsWith("https://news.vendor.example/a/7.html?", factory.Opened.Single().ToString());
                }
            }
            finally { Views.Configure(new ViewFactory()); }
        }

        [Fact]
        public void MenuPane_RefreshesOnF5AndOnReload()
        {
            using (var r = new Reader())
            {
                // Moves the menu pane to another page so the refresh can be seen.
                r.MenuWeb.Start("stale.html");
                r.View.DoShortcutKeys(Keys.F5);
                Assert.Equal("https://news.vendor.example/app/news.html", r.Page);

                r.MenuWeb.Start("stale.html");
                // Reloading the settings also sends the menu pane back to its content page.
                r.Settings.Load();
                Assert.Equal("https://news.vendor.example/app/news.html", r.Page);
            }
        }

        [Fact]
        public void Help_CtrlH()
        {
            using (var r = new Reader())
            {
                // Ctrl+H selects Help, whose page is on a different host from the content pages.
                r.View.DoShortcutKeys(Keys.Control | Keys.H);
                Assert.Equal(ContentType.Help, r.Settings.Value.ContentType);
                Assert.Equal("https://www.vendor.example/lab/news/help.php", r.Page);
            }
        }

        [Fact]
        public void SettingsDialog_LoadsAppliesAndSavesEverySetting()
        {
            using (var r = new Reader())
            using (var view = new SettingsForm())
            using (new SettingsPresenter(view, r.Settings, r.Events))
            {
                view.Show();
                Assert.True(Ui.WaitFor(() => view.Visible));
                Assert.Equal("MilariaWidget", view.Product);
                Assert.StartsWith("Version 1.0.0 (", view.Version);
                var prefectures = Ui.Find<ComboBox>(view, "WeatherPrefectureComboBox");
                // With no area stored, the prefecture box shows the nationwide item.
                Assert.Equal("全国", prefectures.SelectedItem);

                var tabs = Ui.Find<TabControl>(view, "SettingsTabControl");
                // Four settings are turned off and two on, then each is checked after Apply.
                foreach (var name in new[] { "StartupCheckBox", "AutoUpdateCheckBox", "NotifyNewsCheckBox", "NotifyWeatherCheckBox" })
                    Ui.Find<CheckBox>(view, name).Checked = false;
                foreach (var name in new[] { "MinimizeStartupCheckBox", "NotifyClockCheckBox" })
                    Ui.Find<CheckBox>(view, name).Checked = true;
                tabs.SelectedIndex = 1;
                prefectures.SelectedItem = "大阪府";
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, which
                // fires only on a user's choice, so the protected handler is called through
                // reflection.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(prefectures, new object[] { EventArgs.Empty });
                tabs.SelectedIndex = 2;
                Ui.Find<TextBox>(view, "ClockServerTextBox").Text = "127.0.0.1:12300";
                Ui.Find<NumericUpDown>(view, "ClockThresholdNumericUpDown").Value = 5000;
                Assert.True(Ui.Find<Button>(view, "ApplyButton").Enabled);
                Ui.Find<Button>(view, "ApplyButton").PerformClick();

                var v = r.Settings.Value;
                Assert.False(v.Startup || v.AutoUpdate || v.News.Notification || v.Weather.Notification);
                Assert.True(v.MinimizeStartup && v.Clock.Notification);
                // Choosing 大阪府 stores area code 270000.
                Assert.Equal(270000, v.Weather.AreaCode);
                Assert.Equal("127.0.0.1:12300", v.Clock.Server);
                Assert.Equal(5000, v.Clock.Threshold);
                var saved = new SettingsFolder(typeof(MainForm).Assembly);
                saved.Load();
                Assert.Equal(270000, saved.Value.Weather.AreaCode);
                // Apply saves to storage and disables itself until the next change.
                Assert.False(Ui.Find<Button>(view, "ApplyButton").Enabled);
            }
        }

        [Fact]
        public void TasktrayCommands_ShowAndBrowse()
        {
            using (var r = new Reader(server: true))
            {
                // Tray shares the reader's port and channel, so this acts like the tasktray
                // forwarding a command.
                r.Tray.Publish(new[] { "Show", "weather" });
                Assert.True(Ui.WaitFor(() => r.Settings.Value.ContentType == ContentType.Weather));
                r.Tray.Publish(new[] { "Browse", "https://news.vendor.example/a/8.html" });
                Assert.True(Ui.WaitFor(() => r.Web.Url?.ToString().StartsWith("https://news.vendor.example/a/8.html?") ?? false));
                // Browse commands forwarded from the tasktray are tagged utm_medium=notice.
                Assert.Contains("utm_medium=notice", r.Web.Url.Query);
            }
        }

        [Fact]
        public void Settings_SavedWithTheStartupEntryOfTheLauncher()
        {
            // Tray.Root is the same settings root the reader uses.
            Registry.CurrentUser.DeleteSubKeyTree(Milaria.Tests.Tray.Root, false);
            using (var lm = Registry.LocalMachine.CreateSubKey(Tray.Root)) lm.SetValue("InstallDirectory", "/opt/milaria");
            try
            {
                var settings = new SettingsFolder(typeof(MainForm).Assembly);
                // A default save has Startup on, so the Run entry is written; turning Startup off
                // and saving again removes the entry.
                settings.Save();
                using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                    Assert.Equal("\"/opt/milaria/MilariaNewsProxy.exe\"", run.GetValue("MilariaNews"));
                settings.Value.Startup = false;
                settings.Save();
                using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                    Assert.Null(run.GetValue("MilariaNews"));
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(Tray.Root, false); }
        }
    }
}
