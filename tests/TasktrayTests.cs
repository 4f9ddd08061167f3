using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Milaria.Forms;
using Milaria.Ipc;
using Milaria.Services.Updates;
using Milaria.Services.Widgets;
using Milaria.Services.Widgets.App.Tasktray;
using Xunit;

namespace Milaria.Tests
{
    /// The tasktray as Program joins it, with a stand-in reader beside an assembly of the test.
    sealed class Tray : IDisposable
    {
        /// <summary>
        /// Settings root under the current user, deleted before each tray starts.
        /// </summary>
        public const string Root = @"Software\ZennoNia\MilariaNews";

        public Tray(Action<Services.Widgets.Settings> setup = null, bool notify = false, bool hold = false)
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Folder = Loopback.TempFolder();
            var anchor = Loopback.WriteReader(Folder);
            if (hold) File.WriteAllText(Path.Combine(Folder, "hold"), "");
            // A fresh port per tray keeps the messengers of different tests apart.
            Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", Loopback.FreePort().ToString());
            var seed = new SettingsFolder(anchor);
            setup?.Invoke(seed.Value);
            // Saved before the presenter exists, so its Load sees setup's values, e.g.
            // MinimizeStartup keeping the reader from starting.
            seed.Save();

            Settings  = new SettingsFolder(anchor);
            Events    = new EventAggregator();
            Messenger = new Messenger<IEnumerable<string>>("milaria/widget");
            Settings.Load();
            // Views builds the view through the factory last given to Views.Configure, so tests
            // can swap in their own.
            View = Views.CreateMainView();
            Main = new MainPresenter(View, Messenger, Settings, Events);
            // Without notify, no notice form or notice presenter is created.
            if (!notify) return;
            Notice = (NotifyForm)Views.CreateNotifyView();
            Notify = new NotifyPresenter(Notice, new NotifyQueue(), Settings, Events);
        }

        public string Folder { get; }
        public SettingsFolder Settings { get; }
        public EventAggregator Events { get; }
        public Messenger<IEnumerable<string>> Messenger { get; }
        public IMainView View { get; }
        public MainPresenter Main { get; }
        public NotifyForm Notice { get; }
        public NotifyPresenter Notify { get; }

        public string[] Runs => Loopback.Runs(Folder);

        public void Release() => File.Delete(Path.Combine(Folder, "hold"));

        /// <summary>
        /// Items by index: the tests use 0 to show the reader and 2 to exit.
        /// </summary>
        public void Click(int item) =>
            Ui.Field<NotifyIcon>(View, "TasktrayNotifyIcon").ContextMenuStrip.Items[item].PerformClick();

        /// Waits for a notice with the title and clicks its text.
        public NotifyItem ClickNotice(string title)
        {
            // Waits up to 20 s, because notices appear only after the monitors fetch.
            Assert.True(Ui.WaitFor(() => Notice.Value?.Title == title, 20000));
            var dest = Notice.Value;
            // Selecting the description acts like clicking the notice text.
            Notice.Select(NotifyComponents.Description);
            return dest;
        }

        public void Dispose()
        {
            // Tears down in this order: notice monitors, the reader process, the hold file, then
            // the views.
            Notify?.Model.Stop();
            try { Main.Model.Kill(); }
            catch (InvalidOperationException) { } // the reader ended between the check and the kill
            Release();
            (View as Form)?.Dispose();
            Notice?.Dispose();
        }
    }

    public class TasktrayTests
    {
        /// <summary>
        /// The app is built beside the tests.
        /// </summary>
        static string Exe => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MilariaNewsApp.exe");

        /// The tasktray and what it needs copied to a folder of its own, with a stand-in reader.
        static string Install()
        {
            var dir = Loopback.TempFolder();
            var bin = Path.GetDirectoryName(Exe);
            // Copies the libraries and config files the app loads alongside it.
            foreach (var f in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "*.config")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            File.Copy(Exe, Path.Combine(dir, "MilariaNewsApp.exe"));
            Loopback.WriteReader(dir);
            return dir;
        }

        /// <summary>
        /// Every start gets MILARIA_IPC_PORT, so two starts with the same port find each other.
        /// </summary>
        static Process Start(string dir, string args, string port) =>
            Loopback.Run(Path.Combine(dir, "MilariaNewsApp.exe"), args, ("MILARIA_IPC_PORT", port));

        [Fact]
        public void Start_OneInstanceStartsTheReader()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Tray.Root, false);
            var dir = Install();
            var port = Loopback.FreePort().ToString();
            // The hold file keeps the first reader running, so a second reader start would show as
            // a second run.
            File.WriteAllText(Path.Combine(dir, "hold"), "");
            var first = Start(dir, "", port);
            try
            {
                Assert.True(Ui.WaitFor(() => Loopback.Runs(dir).Length == 1, 20000));
                // A second start on the same port exits on its own and leaves the first running,
                // still with one reader run.
                var second = Start(dir, "", port);
                Assert.True(second.WaitForExit(20000));
                Assert.False(first.HasExited);
                Thread.Sleep(1000);
                Assert.Single(Loopback.Runs(dir));
            }
            finally { first.Kill(); File.Delete(Path.Combine(dir, "hold")); }
        }

        [Fact]
        public void SecondStart_MakesTheFirstStartTheReaderAgain()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Tray.Root, false);
            var dir = Install();
            var port = Loopback.FreePort().ToString();
            var first = Start(dir, "", port);
            try
            {
                Assert.True(Ui.WaitFor(() => Loopback.Runs(dir).Length == 1, 20000));
                Thread.Sleep(2000); // the reader has exited by now
                // The second start exits, and the first one starts the reader again, giving two
                // runs.
                Assert.True(Start(dir, "", port).WaitForExit(20000));
                Assert.True(Ui.WaitFor(() => Loopback.Runs(dir).Length == 2, 20000));
            }
            finally { first.Kill(); }
        }

        [Fact]
        public void Install_SendsTheInstallQueryAndStoresTheCheck()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Tray.Root, false);
            var data = Loopback.TempFolder();
            // The update message has notify false, so no notice is shown.
            Loopback.Put(data, ContentUri.GetUpdateMessageUri().ToString(), "{\"notify\":false}");
            var asked = new List<string>();
            using (var web = Loopback.Serve(data))
            {
                // Requests arrive as host then path, which the check below matches.
                web.Requested += x => { lock (asked) asked.Add(x); };
                // MILARIA_WEB_SERVICE points the app's requests at the local server.
                var p = Loopback.Run(Exe, "install", ("MILARIA_IPC_PORT", Loopback.FreePort().ToString()),
                    ("MILARIA_WEB_SERVICE", web.Prefix));
                Assert.True(p.WaitForExit(30000));
            }
            Assert.Contains(asked, x => x.StartsWith("/www.vendor.example/lab/news/update.php") && x.Contains("flag=install"));
            var saved = new SettingsFolder(typeof(MainPresenter).Assembly).Load<RemoteSettings>();
            // LastChecked is stored as the time of the check, within a minute of now.
            Assert.InRange(DateTime.Now - saved.LastChecked, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void ShowMenu_StartsTheReaderOrKeepsTheRunningOne()
        {
            // MinimizeStartup keeps the reader from starting along with the tray.
            using (var tray = new Tray(x => x.MinimizeStartup = true, hold: true))
            {
                Thread.Sleep(500);
                Assert.Empty(tray.Runs);
                tray.Click(0);
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                // The reader is still running under hold, so the second click starts none.
                tray.Click(0);
                Thread.Sleep(1000);
                Assert.Single(tray.Runs);
            }
        }

        [Fact]
        public void ExitMenu_EndsTheReaderWithoutStartingItAgain()
        {
            using (var tray = new Tray(hold: true))
            {
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                // Set to 7 so the check below proves that Exit wrote Success.
                Environment.ExitCode = 7;
                tray.Click(2);
                Assert.Equal((int)ExitCode.Success, Environment.ExitCode);
                Assert.False(Ui.Field<NotifyIcon>(tray.View, "TasktrayNotifyIcon").Visible);
                // Releasing lets the reader end; no new run follows, since Exit was chosen.
                tray.Release();
                Thread.Sleep(1500);
                Assert.Single(tray.Runs);
            }
        }

        [Fact]
        public void ReaderExit_RestartsOnlyWhenItsCodeAsks()
        {
            using (var tray = new Tray(x => x.MinimizeStartup = true))
            {
                File.WriteAllText(Path.Combine(tray.Folder, "exit.txt"), ((int)ExitCode.Restart).ToString());
                // Started directly, since MinimizeStartup kept the tray from doing it.
                tray.Main.Model.Start();
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 2));
                Thread.Sleep(1500);
                Assert.Equal(2, tray.Runs.Length);
            }
        }

        [Fact]
        public void Commands_ShowAndBrowseReachTheReader()
        {
            using (var tray = new Tray(x => x.MinimizeStartup = true, hold: true))
            {
                var client = new Messenger<IEnumerable<string>>("milaria/widget");
                var received = new List<string>();
                client.Subscribe(x => { lock (received) received.AddRange(x); });
                // The tray starts the reader with the command as its arguments, "Show clock".
                client.Publish(new[] { "Show", "clock" });
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                Assert.Equal("Show clock", tray.Runs[0]);

                // With the reader running, Browse goes over the messenger as two strings: the verb
                // and the URL.
                tray.Events.Execute.Publish(new Command(new Uri("https://news.vendor.example/a/1.html")));
                Assert.True(Ui.WaitFor(() => received.Count == 2));
                Assert.Equal("Browse", received[0]);
                Assert.Equal("https://news.vendor.example/a/1.html", received[1]);
            }
        }

        [Fact]
        public void Browse_InMiniModeGoesToTheWebBrowser()
        {
            var opened = new List<Uri>();
            Views.Configure(new BrowserFactory(opened));
            try
            {
                using (var tray = new Tray(x => { x.MinimizeStartup = true; x.ViewMode = ViewMode.Mini; }))
                {
                    // In Mini mode the article goes to the factory's web view, tagged
                    // utm_medium=notice, and no reader is started.
                    tray.Events.Execute.Publish(new Command(new Uri("https://news.vendor.example/a/2.html")));
                    Assert.Single(opened);
                    Assert.StartsWith("https://news.vendor.example/a/2.html?", opened[0].ToString());
                    Assert.Contains("utm_medium=notice", opened[0].Query);
                    Assert.Empty(tray.Runs);
                }
            }
            finally { Views.Configure(new ViewFactory()); }
        }

        class BrowserFactory : ViewFactory
        {
            public BrowserFactory(List<Uri> opened) { _opened = opened; }
            public override void ShowWebView(Uri uri) => _opened.Add(uri);
            private readonly List<Uri> _opened;
        }

        [Fact]
        public void NewsNotice_ClickBrowsesTheArticle()
        {
            var data = Loopback.TempFolder();
            Loopback.Put(data, "https://news.vendor.example/app/data/articles.json",
                "[{\"title\":\"雨の週末\",\"uri\":\"https://news.vendor.example/a/3.html\"}]");
            using (Loopback.Serve(data))
            using (var tray = new Tray(x => x.MinimizeStartup = true, notify: true))
            {
                // Restarted so that it fetches from the local server set up above.
                tray.Notify.Model.News.Stop();
                tray.Notify.Model.News.Start();
                var item = tray.ClickNotice("ニュース");
                Assert.Equal("雨の週末", item.Description);
                // The notice title maps to the news style.
                Assert.Same(NotifyStyles.News, NotifyStyles.Get(item.Title));
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                // Clicking a news notice starts the reader to browse the article.
                Assert.StartsWith("Browse https://news.vendor.example/a/3.html", tray.Runs[0]);
            }
        }

        [Fact]
        public void NowcastNotice_NamesTheSetArea()
        {
            var data = Loopback.TempFolder();
            // Area code 130010 is set below and leads to the nowcast data for 13101; the
            // description names that area.
            Loopback.Put(data, "https://www.vendor.example/weather/nowcast/13101.json", "{\"rain\":true}");
            using (Loopback.Serve(data))
            using (var tray = new Tray(x => { x.MinimizeStartup = true; x.Weather.AreaCode = 130010; }, notify: true))
            {
                tray.Notify.Model.Nowcast.Stop();
                tray.Notify.Model.Nowcast.Start();
                var item = tray.ClickNotice("天気");
                Assert.Equal("まもなく雨が降り出しそうです。\n東京都/東京", item.Description);
                Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                Assert.StartsWith("Browse https://www.tenki-yoho.com/rain/nowcast/13101.html", tray.Runs[0]);
            }
        }

        [Fact]
        public void ClockNotice_ClickShowsTheClock()
        {
            // The NTP server runs 200 s ahead, so the local clock reads 199 or 200 s behind.
            using (var ntp = new Servers.NtpServer(0, TimeSpan.FromSeconds(200)))
            {
                ntp.Start();
                // Clock notices come only while Clock.Notification is set.
                using (var tray = new Tray(x => { x.MinimizeStartup = true; x.Clock.Notification = true; x.Clock.Server = $"127.0.0.1:{ntp.Port}"; }, notify: true))
                {
                    tray.Notify.Model.Clock.Stop();
                    tray.Notify.Model.Clock.Start();
                    var item = tray.ClickNotice("時計");
                    Assert.Matches("^時計が (199|200)\\.[0-9] 遅れ$", item.Description);
                    Assert.True(Ui.WaitFor(() => tray.Runs.Length == 1));
                    // Clicking a clock notice starts the reader with "Show clock".
                    Assert.Equal("Show clock", tray.Runs[0]);
                }
            }
        }

        [Fact]
        public void UpdateMessage_IsNoticedAndTheCheckStored()
        {
            var data = Loopback.TempFolder();
            Loopback.Put(data, ContentUri.GetUpdateMessageUri().ToString(),
                "{\"notify\":true,\"text\":\"新しいバージョンがあります\",\"uri\":\"https://www.vendor.example/lab/news/\"}");
            using (Loopback.Serve(data))
            using (var tray = new Tray(x => x.MinimizeStartup = true, notify: true))
            {
                var item = tray.ClickNotice("お知らせ");
                Assert.Equal("新しいバージョンがあります", item.Description);
                Assert.True(tray.Settings.Load<RemoteSettings>().LastChecked > DateTime.Now.AddMinutes(-1));
            }
        }

        [Fact]
        public void RemoteSettings_DownloadTheUpdateForTheLauncher()
        {
            var data = Loopback.TempFolder();
            var zip = Path.Combine(data, "www.vendor.example", "update.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            // A zip with one entry, "MilariaNewsApp.exe", containing "next".
            using (var z = new Ionic.Zip.ZipFile()) { z.AddEntry("MilariaNewsApp.exe", "next"); z.Save(zip); }
            // The remote settings carry this checksum of the zip, which the download is checked
            // against.
            var sum = new Checksum("W2iRAMOu").ComputeString(zip);
            // Only items for this process's architecture are taken.
            var platform = Environment.Is64BitProcess ? "x64" : "x86";
            Loopback.Put(data, ContentUri.GetRemoteSettingsUri().ToString(),
                "{\"Version\":\"9.0.0\",\"UpdateInterval\":3600,\"TransmissionInterval\":600,\"Items\":[{\"Architecture\":\"" + platform +
                "\",\"Files\":[{\"Url\":\"https://www.vendor.example/update.zip\",\"Filename\":\"update.zip\",\"Action\":\"unzip\",\"Check\":\"" + sum + "\"}]}]}");
            using (Loopback.Serve(data))
            using (var tray = new Tray(x => x.MinimizeStartup = true, notify: true))
            {
                UpdateSettings update = null;
                // Waits until the downloaded update is recorded under the AutoUpdate key.
                Assert.True(Ui.WaitFor(() => (update = tray.Settings.Load<UpdateSettings>("AutoUpdate")) != null, 20000));
                Assert.Equal("9.0.0", update.Version);
                // The update folder is made inside the tray's folder.
                Assert.Equal(tray.Folder, Path.GetDirectoryName(update.UpdateDirectory));
                Assert.Equal("next", File.ReadAllText(Path.Combine(update.UpdateDirectory, "MilariaNewsApp.exe")));

                // Once stopped, the remote settings are no longer fetched.
                Registry.CurrentUser.DeleteSubKeyTree(Tray.Root + @"\AutoUpdate");
                // The key was just cleared, so any new fetch would show up again.
                var updates = new UpdateMonitor(tray.Settings, new RemoteSettings(), tray.Events);
                updates.Start(TimeSpan.FromSeconds(1));
                updates.Stop();
                // Three seconds spans three 1 s intervals; nothing is stored, so Stop ended the
                // fetching.
                Ui.Pump(3000);
                Assert.Null(tray.Settings.Load<UpdateSettings>("AutoUpdate"));
            }
        }

        [Fact]
        public void NotifyFacade_ClosingANewsNoticeDropsTheWaitingNews()
        {
            using (var tray = new Tray(x => x.MinimizeStartup = true, notify: true))
            {
                var queue = tray.Notify.Model.Queue;
                // A long delay keeps this first news notice shown while the others are published.
                var first = new NotifyItem { Title = "ニュース", Priority = NotifyPriority.High, InitialDelay = TimeSpan.FromMinutes(1) };
                tray.Events.Notify.Publish(first);
                Assert.True(Ui.WaitFor(() => tray.Notice.Value == first));
                tray.Events.Notify.Publish(new NotifyItem { Title = "ニュース", Priority = NotifyPriority.High });
                // An emergency clock notice is queued behind the waiting news.
                tray.Events.Notify.Publish(new NotifyItem { Title = "時計", Priority = NotifyPriority.Emergency, InitialDelay = TimeSpan.FromMinutes(1) });
                // Closing the shown news drops the news still waiting; the clock notice shows next
                // and the queue empties.
                tray.Notice.Select(NotifyComponents.None);
                Assert.True(Ui.WaitFor(() => tray.Notice.Value?.Title == "時計"));
                Assert.Empty(queue);
                // Closing a notice without selecting its text starts no reader.
                Assert.Empty(tray.Runs);
            }
        }
    }
}
