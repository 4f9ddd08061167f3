using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Milaria.Weather;
using Milaria.Weather.App.Widget;
using Milaria.Weather.App.Widget.ViewModels;
using Xunit;

namespace Milaria.Tests
{
    public class WeatherTests
    {
        /// <summary>
        /// Registry key under the current user that NewSettings deletes before loading, so each
        /// test starts from default settings.
        /// </summary>
        const string Key = @"Software\Alrazo\Weather";
        const string Feed = "https://xml.forecast-feed.example/";

        // WPF doesn't run on Mono: for PresentationFramework, Mono is handed this assembly, which has
        // the few members the view models touch (namespace System.Windows below). Windows finds WPF first.
        static WeatherTests() => AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            e.Name.StartsWith("PresentationFramework,") ? typeof(WeatherTests).Assembly : null;

        /// <summary>
        /// Builds the view model through ViewModelLocator itself, with the activation port taken
        /// from MILARIA_IPC_PORT. It then checks that a second messenger on the same port turns
        /// into a client whose publish reaches the first as a show command.
        /// </summary>
        [Fact]
        public void Start_LocatorJoinsTheWidgetOfOneInstance()
        {
            var s = NewSettings();
            s.Value.ForecastAreaCode = 1;
            s.Value.NowcastAreaCode = 1101;
            s.Value.NtpServer = "127.0.0.1:" + Loopback.FreePort();
            // Saved to the registry because the locator is given no settings object and has to
            // find these areas and the NTP address itself.
            s.Save();
            // Every feed answers, so the locator's monitors next ask minutes later, not in other tests.
            var data = Loopback.TempFolder();
            Loopback.Put(data, Feed + "forecast/1.json", Items("晴れ"));
            Loopback.Put(data, Feed + "nowcast/1101.json", "{\"code\":1101,\"rain\":0}");
            Loopback.Put(data, Feed + "announcement.json", "{\"time\":\"2000-01-01T00:00:00\"}");
            Loopback.Put(data, Feed + "promotion.json", "{\"skins\":[],\"articles\":[]}");
            Loopback.Put(data, Feed + "update.json", "{\"notify\":false}");
            var shown = Receive<CommandMessage>();
            var port = Loopback.FreePort();
            using (var web = Loopback.Serve(data))
            {
                var asked = new ConcurrentBag<string>();
                web.Requested += asked.Add;
                // The port variable is set only while the locator is constructed, so its activator
                // binds to this port; it is cleared so later code in the process does not inherit
                // it.
                Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", port.ToString());
                var vm = new ViewModelLocator().ForecastViewModel;
                Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", null);
                // Waits for the first forecast item, for at least five requests (matching the five
                // served files) and for the nowcast of area 1101.
                Wait(() => vm.Spec.Weather.Value == "晴れ" && asked.Count >= 5 && asked.Any(x => x.Contains("/nowcast/1101.")));
                // Forecast area code 1 is shown zero-padded to three digits, as 001; code 82 below
                // likewise becomes 082.
                Assert.Equal("001", vm.Spec.Area.Value);
                // The locator's activator is the server because it was the first to bind on the
                // port.
                Assert.True(ViewModelLocator.Activator.IsServer);

                // A second start sends its arguments to the first over the activation channel.
                Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", port.ToString());
                // A messenger with the same port finds a server already listening, so it becomes a
                // client.
                var second = new Processes.Messenger<string[]>("weather");
                Assert.False(second.IsServer);
                second.Publish(new string[0]);
                Wait(() => shown.Any(x => x.Command == "show"));
                Environment.SetEnvironmentVariable("MILARIA_IPC_PORT", null);
                Thread.Sleep(500);
            }
            // Removes this test's Receive registration, so messages sent in later tests no longer
            // land in its queue.
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void Forecast_OfTheSetAreaBackAndForward()
        {
            var data = Loopback.TempFolder();
            Loopback.Put(data, Feed + "forecast/63.json", Items("晴れ", "曇り", "雨"));
            Loopback.Put(data, Feed + "forecast/82.json", Items("雪"));
            var s = NewSettings();
            using (var w = new Widget(s, data))
            {
                var spec = w.Vm.Spec;
                Wait(() => spec.Weather.Value == "晴れ");
                // Back is disabled while the first item is shown.
                Assert.False(spec.Back.Command.CanExecute(null));
                for (var i = 0; i < 3; ++i) spec.Forward.Command.Execute(null); // from -1, the first item
                Assert.Equal("雨", spec.Weather.Value);
                // Forward is disabled on the last of the three items, and one Back returns to the
                // second.
                Assert.False(spec.Forward.Command.CanExecute(null));
                spec.Back.Command.Execute(null);
                Assert.Equal("曇り", spec.Weather.Value);

                // Changing the area on the live settings updates the shown area at once, but the
                // forecast for area 82 only arrives on a later poll, hence the Wait.
                s.Value.ForecastAreaCode = 82;
                Assert.Equal("082", spec.Area.Value);
                Wait(() => spec.Weather.Value == "雪");
            }
        }

        [Fact]
        public void Close_HidesWithTrayNoticeAndShowAsksBack()
        {
            var notices = Receive<TasktrayMessage<string>>();
            var commands = Receive<CommandMessage>();
            using (var w = new Widget(NewSettings(), Loopback.TempFolder()))
            {
                // Close hides the widget and sends one tray notice with non-empty text. Show does
                // not make the widget visible directly; it sends a show command instead.
                w.Vm.Spec.Close.Command.Execute(null);
                Assert.False(w.Vm.Visible);
                Assert.False(string.IsNullOrEmpty(notices.Single().Notification));
                w.Vm.Show.Execute(null);
                Assert.Equal("show", commands.Single().Command);
            }
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void Nowcast_NoticedWhenRainFollowsFairWeatherOnly()
        {
            var data = Loopback.TempFolder();
            // Rewrites the served nowcast for area 13104, the default area, with the given
            // rainfall.
            void Rain(double mm) => Loopback.Put(data, Feed + "nowcast/13104.json",
                $"{{\"code\":13104,\"rain\":{mm},\"url\":\"https://xml.forecast-feed.example/nowcast.html\"}}");
            Rain(2.5);
            var notices = Receive<NowcastMessage>();
            var s = NewSettings();
            // Marks the last reading as not fair, so the first rain reading must not raise a
            // notice.
            s.Value.NowcastFairLastTime = false;
            using (var w = new Widget(s, data))
            {
                Wait(() => w.Vm.Spec.Nowcast.Value != null);
                Thread.Sleep(500); // rain after rain
                Assert.Empty(notices);
                // A dry reading sets NowcastFairLastTime, which arms the next rain reading to
                // notify.
                Rain(0);
                Wait(() => s.Value.NowcastFairLastTime);
                Rain(2.5);
                // Exactly one notice arrives. It carries the rainfall, and the notify time is
                // saved in settings.
                Wait(() => notices.Count == 1);
                Assert.Equal(2.5, notices.Single().Value.Rain);
                Assert.True(DateTime.Now - s.Value.LastNotifyNowcast < TimeSpan.FromMinutes(1));
                Thread.Sleep(1000); // more rain
                Assert.Single(notices);
            }
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void Clock_OffsetPastTheThresholdIsNoticed()
        {
            var notices = Receive<TasktrayMessage<ClockMessage>>();
            var s = NewSettings();
            // Local NTP server whose replies are shifted by 30.5 s; the widget's clock monitor is
            // pointed at its port.
            using (var ntp = new Milaria.Servers.NtpServer(0, TimeSpan.FromSeconds(30.5)))
            {
                ntp.Start();
                s.Value.NtpServer = "127.0.0.1:" + ntp.Port;
                // The same address is passed to the clock monitor, and the notice reports that
                // server back in its content.
                using (new Widget(s, Loopback.TempFolder(), s.Value.NtpServer))
                {
                    Wait(() => notices.Count > 0);
                }
            }
            // Read after both the widget and the server are disposed; the queue still holds what
            // arrived before.
            var m = notices.First();
            Assert.Contains("30 ", m.Notification);
            Assert.Equal(s.Value.NtpServer, m.Content.Server);
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void Announcement_NoticedOnceWhenNewer()
        {
            var data = Loopback.TempFolder();
            // An announcement dated far ahead of any default last-notify time, so the first poll
            // treats it as new.
            Loopback.Put(data, Feed + "announcement.json", "{\"time\":\"2030-01-01T09:00:00\",\"title\":\"週末の天気\"," +
                "\"description\":\"晴れ\",\"url\":\"https://www.weather-widget.example/weekend\"}");
            var notices = Receive<TasktrayMessage<Uri>>();
            var s = NewSettings();
            using (new Widget(s, data))
            {
                Wait(() => notices.Count == 1);
                Thread.Sleep(1000); // the same announcement again
            }
            Assert.Equal(("週末の天気", "晴れ"), (notices.Single().Title, notices.Single().Notification));
            // The announcement's own time, not the time it was noticed, is stored in
            // LastNotifyForecast.
            Assert.Equal(new DateTime(2030, 1, 1, 9, 0, 0), s.Value.LastNotifyForecast);
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void Promotion_BackgroundOfTheSkinIsFetchedAndShown()
        {
            var s = NewSettings();
            var data = Loopback.TempFolder();
            Loopback.Put(data, Feed + "promotion.json", "{\"skins\":[" +
                "{\"name\":\"Sketch\",\"hash\":\"ABC\",\"image\":\"https://xml.forecast-feed.example/bg/abc.png\"}," +
                "{\"name\":\"aqua\",\"hash\":\"DEF\",\"image\":\"https://xml.forecast-feed.example/bg/def.png\"}]," +
                "\"articles\":[{\"title\":\"春の特集\"}]}");
            // Each image file holds its own name as text, so the test can tell which background
            // was fetched.
            Loopback.Put(data, Feed + "bg/abc.png", "abc");
            Loopback.Put(data, Feed + "bg/def.png", "def");
            System.IO.Directory.CreateDirectory(s.Directory);
            // Removes images cached by earlier runs so both must be fetched anew; File.Delete does
            // nothing for a missing file.
            foreach (var f in new[] { "abc", "def" }) System.IO.File.Delete(System.IO.Path.Combine(s.Directory, f));
            using (var w = new Widget(s, data))
            {
                var spec = w.Vm.Spec;
                // The entry named Sketch matches the default skin, so its image abc becomes the
                // background once the promotion article has also arrived.
                Wait(() => spec.Background?.EndsWith("abc") == true && spec.Promotion.Value == "春の特集");
                // Background is a local file path, and its contents are the fetched image.
                Assert.Equal("abc", System.IO.File.ReadAllText(spec.Background));
                // A separate context menu view model on the same settings switches the skin to
                // aqua, and the widget follows by fetching def.
                new ContextMenuViewModel(s).IsAqua = true;
                Wait(() => spec.Background?.EndsWith("def") == true);
            }
        }

        [Fact]
        public void UpdateMessage_NoticedAndTheCheckRecorded()
        {
            var data = Loopback.TempFolder();
            Loopback.Put(data, Feed + "update.json",
                "{\"notify\":true,\"text\":\"新しい版があります\",\"uri\":\"https://www.weather-widget.example/download\"}");
            var notices = Receive<TasktrayMessage<string>>();
            var s = NewSettings();
            using (new Widget(s, data))
            {
                Wait(() => notices.Count > 0);
            }
            Assert.Equal("https://www.weather-widget.example/download", notices.First().Content);
            // The monitor records the check in settings as a count and a time.
            Assert.True(s.Value.UpdateCheckCount > 0);
            Assert.True(DateTime.Now - s.Value.LastUpdateCheck < TimeSpan.FromMinutes(1));
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void ContextMenu_SkinAndTopMostAreSaved()
        {
            var s = NewSettings();
            // AutoSave with a short delay writes changes to the registry without a Save call, so
            // Load can read them back.
            s.AutoSave = true;
            s.AutoSaveDelay = TimeSpan.FromMilliseconds(100);
            var vm = new ContextMenuViewModel(s);
            var raised = new ConcurrentBag<string>();
            vm.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            vm.IsPictogram = true;
            vm.TopMost = true;
            Wait(() => Load().Value.Skin == "pictogram" && Load().Value.TopMost);
            // Setting one skin raises a change for all three skin flags exactly once each. The
            // names are sorted because a ConcurrentBag keeps no order.
            Assert.Equal(new[] { "IsAqua", "IsPictogram", "IsSketch", "TopMost" }, raised.OrderBy(x => x));
            // Choosing pictogram clears sketch, the default skin.
            Assert.False(vm.IsSketch);
        }

        [Fact]
        public void Settings_AreaListsFollowThePrefectureAndReset()
        {
            var vm = new SettingsViewModel(NewSettings());
            // Choosing a prefecture narrows both area lists and selects their only code, here 82
            // and 27128.
            vm.Prefecture = "大阪府";
            Assert.Equal(new[] { 82 }, vm.ForecastAreas.Select(x => x.Code));
            Assert.Equal(new[] { 27128 }, vm.NowcastAreas.Select(x => x.Code));
            Assert.Equal((82, 27128), (vm.ForecastAreaCode, vm.NowcastAreaCode));
            // Reset returns to the default prefecture, with areas 63 and 13104.
            vm.Reset.Execute(null);
            Assert.Equal(("東京都", 63, 13104), (vm.Prefecture, vm.ForecastAreaCode, vm.NowcastAreaCode));
        }

        [Fact]
        public void Settings_ApplyWritesAndCancelDiscards()
        {
            var s = NewSettings();
            // Visible starts true so the test can see Cancel hide the window.
            var vm = new SettingsViewModel(s) { Visible = true };
            vm.Prefecture = "北海道";
            Assert.True(vm.IsModified);
            // Apply copies the areas of the chosen prefecture, 1 and 1101, into settings and
            // clears IsModified.
            vm.Apply.Execute(null);
            Assert.Equal((1, 1101, false), (s.Value.ForecastAreaCode, s.Value.NowcastAreaCode, vm.IsModified));

            vm.Skin = "aqua";
            // Cancel takes the settings window as its parameter; an instance created without
            // running any constructor is enough here.
            var window = FormatterServices.GetUninitializedObject(typeof(SettingsViewModel).Assembly.GetType(
                "Milaria.Weather.App.Widget.SettingsWindow"));
            vm.Cancel.Execute(window);
            // Cancel reverts the unapplied skin to the saved sketch, leaves the settings unchanged
            // and hides the view model.
            Assert.Equal(("sketch", "sketch", false), (vm.Skin, s.Value.Skin, vm.Visible));
        }

        [Fact]
        public void Version_ShowsTitleVersionAndCopyright()
        {
            var vm = new VersionViewModel(NewSettings());
            // The product text is the title, a newline, then the version and an opening
            // parenthesis.
            Assert.StartsWith("Weather Widget" + Environment.NewLine + "Version 1.0 (", vm.Product);
            Assert.Equal("Copyright (c) Alrazo", vm.Copyright);
        }

        [Fact]
        public void Settings_ReadBackAndPositionSavedOnScreen()
        {
            var src = NewSettings();
            // A position far outside every screen.
            src.Value.X = 100000;
            src.Value.Y = -100000;
            src.Value.ForecastAreaCode = 82;
            src.Save();
            var s = Load();
            s.AutoSave = true;
            Assert.Equal(82, s.Value.ForecastAreaCode);
            using (var w = new Widget(s, Loopback.TempFolder()))
            {
                var screen = System.Windows.Forms.SystemInformation.VirtualScreen;
                // The widget pulls the position back on screen: X becomes the virtual screen width
                // minus the widget width, and Y becomes the screen top. AutoSave then stores both
                // values.
                Wait(() => Load().Value.X == screen.Width - w.Vm.Spec.Width && Load().Value.Y == screen.Top);
            }
        }

        #region Helpers

        /// <summary>
        /// Deletes the settings key, ignoring a missing one, then loads, so the result holds
        /// defaults.
        /// </summary>
        static SettingsFolder NewSettings()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            return Load();
        }

        static SettingsFolder Load()
        {
            var dest = new SettingsFolder();
            dest.Load();
            return dest;
        }

        /// <summary>
        /// Builds a forecast feed: Items("a", "b") gives
        /// {"items":[{"weather":"a","wind":90},{"weather":"b","wind":90}]}.
        /// </summary>
        static string Items(params string[] weathers) =>
            "{\"items\":[" + string.Join(",", weathers.Select(x => $"{{\"weather\":\"{x}\",\"wind\":90}}")) + "]}";

        /// <summary>
        /// Queues every message of type T sent on the default messenger. The registration is made
        /// under this test instance, so Unregister(this) removes it.
        /// </summary>
        ConcurrentQueue<T> Receive<T>()
        {
            var dest = new ConcurrentQueue<T>();
            Messenger.Default.Register<T>(this, dest.Enqueue);
            return dest;
        }

        /// <summary>
        /// Polls up to 150 times at 100 ms, about 15 s, then checks once more inside the assertion
        /// so a timeout fails the test.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            for (var i = 0; i < 150 && !done(); ++i) Thread.Sleep(100);
            Assert.True(done());
        }

        /// The widget's view model joined as ViewModelLocator joins it, its monitors asking every
        /// 0.2 s the web service stand-in on the given folder (and the NTP server, if one is named).
        sealed class Widget : IDisposable
        {
            public Widget(SettingsFolder s, string data, string ntp = null)
            {
                _web = Loopback.Serve(data);
                var fast = TimeSpan.FromMilliseconds(200);
                var forecast = new ForecastMonitor { Area = Area.ForecastAreas.Find(s.Value.ForecastAreaCode), Interval = fast };
                var nowcast = new NowcastMonitor { Area = Area.NowcastAreas.Find(s.Value.NowcastAreaCode), Interval = fast };
                var announcement = new AnnouncementMonitor { Interval = fast };
                var promotion = new PromotionMonitor(s.Directory) { Interval = fast };
                var update = new UpdateMessageMonitor(s.Version) { Interval = fast };
                var clock = new Milaria.Net.Ntp.Monitor(ntp) { Interval = fast };
                _stops = new Action[] { forecast.Stop, nowcast.Stop, announcement.Stop, promotion.Stop, update.Stop, clock.Stop };
                Vm = new ForecastViewModel(s, forecast, nowcast, announcement, promotion, update, clock, Activator);
            }

            public ForecastViewModel Vm { get; }

            public void Dispose()
            {
                foreach (var stop in _stops) stop();
                _web.Dispose();
            }

            /// <summary>
            /// One activation messenger shared by all Widget instances, under its own name for the
            /// tests.
            /// </summary>
            static readonly Milaria.Processes.Messenger<string[]> Activator = new Milaria.Processes.Messenger<string[]>("weather-tests");
            readonly Action[] _stops;
            readonly Milaria.Servers.WebService _web;
        }

        #endregion
    }
}

// The members of PresentationFramework that the view models touch, for Mono (see WeatherTests).
namespace System.Windows
{
    public static class SystemParameters
    {
        /// <summary>
        /// Values come from the Windows Forms virtual screen, the same rectangle the position test
        /// compares against.
        /// </summary>
        public static double VirtualScreenLeft => Forms.SystemInformation.VirtualScreen.Left;
        public static double VirtualScreenTop => Forms.SystemInformation.VirtualScreen.Top;
        public static double VirtualScreenWidth => Forms.SystemInformation.VirtualScreen.Width;
        public static double VirtualScreenHeight => Forms.SystemInformation.VirtualScreen.Height;
    }

    public class Window
    {
        public bool? DialogResult { get; set; }
    }

    namespace Controls
    {
        public class ComboBox { }
    }
}
