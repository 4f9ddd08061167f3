using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Ionic.Zip;
using Microsoft.Win32;
using Milaria.Services.Widgets;
using Milaria.Services.Widgets.Conversions;
using Xunit;

namespace Milaria.Tests
{
    public class WidgetsTests
    {
        /// <summary>
        /// Registry key the settings tests delete so that SettingsFolder starts from defaults.
        /// </summary>
        const string Root = @"Software\ZennoNia\MilariaNews";

        [Fact]
        public void Command_FromArgumentsAndAddresses()
        {
            // In command-line form, the first word gives the type and the remaining words become
            // arguments; Notice is true here.
            var args = new Command(new[] { "show", "clock" });
            Assert.Equal(CommandType.Show, args.Type);
            Assert.Equal(new[] { "clock" }, args.Arguments);
            Assert.True(args.Notice);

            // In the cmd scheme the host gives the type, and the path segment and query become
            // arguments, so show/clock?from=notice yields clock and from=notice.
            var cmd = new Command(new Uri("cmd://show/clock?from=notice"));
            Assert.Equal(CommandType.Show, cmd.Type);
            Assert.Equal(new[] { "clock", "from=notice" }, cmd.Arguments);

            // Any other address is a Browse command, and its ToString is the type followed by the
            // address.
            var link = new Command(new Uri("https://news.vendor.example/a/1.html"));
            Assert.Equal(CommandType.Browse, link.Type);
            Assert.Equal("Browse https://news.vendor.example/a/1.html", link.ToString());

            // An unknown host yields Unknown rather than an exception.
            Assert.Equal(CommandType.Unknown, new Command(new Uri("cmd://nothing/x")).Type);
        }

        [Fact]
        public void ContentUri_EveryContentReachesItsPage()
        {
            var contents = new[]
            {
                ContentType.Contents1, ContentType.Contents2, ContentType.Contents3, ContentType.Contents4,
                ContentType.Contents5, ContentType.Contents6, ContentType.Weather, ContentType.Fortune,
                ContentType.Rss, ContentType.Clock, ContentType.Welcome, ContentType.Online | ContentType.License,
                ContentType.Logo, ContentType.Help,
            };
            // Every listed content, including combined flags, maps to some page address.
            foreach (var c in contents) Assert.NotNull(c.ToUri());

            Assert.Equal("https://news.vendor.example/app/news.html?category=contents2&data=topics",
                ContentType.Contents2.ToUri().ToString());
            // Adding Ranking changes the data parameter from topics to ranking.
            Assert.Contains("category=contents1&data=ranking", (ContentType.Contents1 | ContentType.Ranking).ToUri().ToString());
            Assert.Equal("https://news.vendor.example/app/clock.html", ContentType.Clock.ToUri().ToString());
            Assert.Equal("https://news.vendor.example/app/fxnews.html", ContentType.Rss.ToUri().ToString());
            // The pair passed to ToUri comes first in the query, then the area code as city.
            Assert.Equal("https://news.vendor.example/app/weather2.html?from=notice&city=130010",
                new Services.Weather.AreaInfo { Code = 130010 }.ToUri("from", "notice").ToString());
            // Exit has no page, so ToUri gives null.
            Assert.Null(ContentType.Exit.ToUri());
        }

        [Fact]
        public void Contents_SplitContentAndOptions()
        {
            var ranked = ContentType.Contents3 | ContentType.Ranking;
            // A flag value splits into a content part and options, and ApplyOptions carries the
            // options of one value onto another content.
            Assert.Equal(ContentType.Contents3, Contents.GetContent(ranked));
            Assert.Equal(ContentType.Ranking, ranked.GetOptions());
            Assert.Equal(ContentType.Contents5 | ContentType.Ranking, ContentType.Contents5.ApplyOptions(ranked));
            Assert.True(ranked.IsContent());
            // The raw value 0x1fff is not a content; settings loading replaces it, as the next
            // test shows.
            Assert.False(((ContentType)0x1fff).IsContent());
            Assert.True(ranked.IsNewsCategory());
            Assert.False(ContentType.Clock.IsNewsCategory());
            Assert.True(ContentType.Welcome.IsSystemCategory());
        }

        [Fact]
        public void Settings_SavedLoadedBackAndNormalized()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            var src = new SettingsFolder(Assembly.GetExecutingAssembly());
            src.Value.ContentType = ContentType.Weather | ContentType.Ranking;
            src.Value.Clock.Server = "127.0.0.1:12300";
            src.Value.Weather.AreaCode = 130010;
            src.Value.Size = new System.Drawing.Size(500, 400);
            src.Save();

            var dest = new SettingsFolder(Assembly.GetExecutingAssembly());
            dest.Load();
            Assert.Equal(ContentType.Weather | ContentType.Ranking, dest.Value.ContentType);
            Assert.Equal("127.0.0.1:12300", dest.Value.Clock.Server);
            // Only the area code was set, yet the area's city comes back on load.
            Assert.Equal("東京", dest.Value.Weather.Area.City);
            // The saved Size comes back as Width.
            Assert.Equal(500, dest.Value.Width);

            using (var key = Registry.CurrentUser.OpenSubKey(Root, true))
            {
                // Invalid raw values written straight to the registry are replaced on load: the
                // content becomes Contents1, and a zero width gives a positive size.
                key.SetValue("ContentType", 0x1fff);
                key.SetValue("Width", 0);
            }
            dest.Load();
            Assert.Equal(ContentType.Contents1, dest.Value.ContentType);
            Assert.True(dest.Value.Width > 0 && dest.Value.Height > 0);
        }

        [Fact]
        public void RemoteSettings_ParsedFromJson()
        {
            var json = "{\"Version\":\"1.2.0\",\"UpdateInterval\":7200,\"TransmissionInterval\":300," +
                       "\"Items\":[{\"Architecture\":\"x64\",\"Files\":[{\"Url\":\"https://u.example/a.zip\"," +
                       "\"Filename\":\"a.zip\",\"Action\":\"unzip\",\"Check\":\"00ff\"}]}]}";
            var dest = new RemoteSettingsConverter().Convert(new MemoryStream(Encoding.UTF8.GetBytes(json)));
            Assert.Equal("1.2.0", dest.Version);
            Assert.Equal(7200, dest.UpdateInterval);
            var file = dest.Downloads.Single().Files.Single();
            // The JSON's Check maps to Checksum and Architecture maps to Platform.
            Assert.Equal("00ff", file.Checksum);
            Assert.Equal("x64", dest.Downloads[0].Platform);

            // Malformed JSON gives null rather than an exception.
            Assert.Null(new RemoteSettingsConverter().Convert(new MemoryStream(Encoding.UTF8.GetBytes("{broken"))));
        }

        [Fact]
        public void UpdateClient_GoodArchiveLandsAndBadChecksumWritesNothing()
        {
            var data = Loopback.TempFolder();
            var archive = Path.Combine(data, "www.vendor.example", "update.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(archive));
            using (var zip = new ZipFile()) { zip.AddEntry("MilariaNewsApp.exe", "new"); zip.Save(archive); }
            // Computed with the same Checksum type the client uses, so the good case matches the
            // served archive.
            var sum = new Checksum("W2iRAMOu").ComputeString(archive);

            using (Loopback.Serve(data))
            {
                // "older": a remote 1.9.0 is older than a local 1.10.0, so nothing is downloaded.
                foreach (var check in new[] { "bad", "older", sum })
                {
                    Registry.CurrentUser.DeleteSubKeyTree(Root, false);
                    var local = new SettingsFolder(Assembly.GetExecutingAssembly());
                    // The comparison has to be by number, because as text 1.9.0 would sort after
                    // 1.10.0.
                    if (check == "older") local.Version.Number = new Version(1, 10, 0);
                    var remote = new RemoteSettings { Version = check == "older" ? "1.9.0" : "9.0.0" };
                    remote.Downloads.Add(new DownloadSettings
                    {
                        Platform = local.Version.Platform,
                        Files = new List<DownloadFile> { new DownloadFile {
                            Url = "https://www.vendor.example/update.zip", Filename = "update.zip", Action = "unzip", Checksum = check == "older" ? sum : check } }
                    });
                    // A fresh root for each case, so the empty check sees only this run's writes.
                    var root = Loopback.TempFolder();
                    var client = new UpdateClient(local, remote) { RootDirectory = root };
                    client.RunAsync().Wait();

                    // The record under AutoUpdate exists only after a good download.
                    var saved = local.Load<UpdateSettings>("AutoUpdate");
                    if (check != sum)
                    {
                        Assert.Null(saved);
                        Assert.Empty(Directory.GetFileSystemEntries(root));
                    }
                    else
                    {
                        Assert.Equal("9.0.0", saved.Version);
                        Assert.Equal(client.UpdateDirectory, saved.UpdateDirectory);
                        Assert.Equal("new", File.ReadAllText(Path.Combine(saved.UpdateDirectory, "MilariaNewsApp.exe")));
                        // The archive is unpacked into UpdateDirectory and is not kept there.
                        Assert.False(File.Exists(Path.Combine(saved.UpdateDirectory, "update.zip")));
                    }
                }
            }
        }

        [Fact]
        public void HeadlineMonitor_DeliversTheHeadlineItFetched()
        {
            var data = Loopback.TempFolder();
            // Stored under the address ContentUri gives, which is the one the monitor requests.
            Loopback.Put(data, ContentUri.GetNewsHeadlineUri().ToString(), "{\"top\":\"https://news.vendor.example/t/1\",\"sports\":\"https://news.vendor.example/s/2\"}");
            using (Loopback.Serve(data))
            {
                var monitor = new HeadlineMonitor { Version = new SoftwareVersion(new Version(1, 0, 0)) };
                var received = new ManualResetEventSlim();
                Headline result = null;
                // The event lets the test wait up to 10 s for the first delivery.
                monitor.Subscribe((u, h) => { result = h; received.Set(); });
                monitor.Start();
                Assert.True(received.Wait(10000));
                // Keys in the JSON map to content types, so sports gives Sports; a type absent
                // from the JSON gives null.
                Assert.Equal("https://news.vendor.example/s/2", result.Get(ContentType.Sports));
                Assert.Null(result.Get(ContentType.Fortune));
                monitor.Stop();
            }
        }
    }
}
