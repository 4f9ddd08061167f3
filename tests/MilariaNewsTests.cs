/*
 * Tests two parts of the MilariaNews library. UserSetting's Save and Load round-trip through the
 * current user's registry, and Save also writes or drops a Run entry for the launcher. WebClient
 * hands each fetched body to an overridable ParseStream. The first test seeds an install directory
 * under the machine key, because Save builds the Run command from it, and removes that key in
 * finally. The second test serves answers by path from a local HttpListener, then uses a raw TCP
 * peer that sends a broken chunked body.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using MilariaNews;
using Xunit;

namespace Milaria.Tests
{
    public class MilariaNewsTests
    {
        /// <summary>
        /// Settings root, shared by the current-user values and the machine-wide install directory.
        /// </summary>
        const string Root = @"Software\ZennoNia\MilariaNews";
        /// <summary>
        /// Per-user autostart key, where Save puts the launcher command while Startup is true.
        /// </summary>
        const string Run = @"Software\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void UserSetting_SavedValuesAreReadBackAndStartupFollows()
        {
            // Clears values left by earlier runs so Load can only see what this test saves; false
            // keeps a missing key from throwing.
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            // Save builds the autostart command from this value: "/opt/milaria" becomes
            // "\"/opt/milaria/MilariaNewsProxy.exe\"", quoted so a path with spaces stays one
            // argument.
            using (var lm = Registry.LocalMachine.CreateSubKey(Root)) lm.SetValue("InstallDirectory", "/opt/milaria");
            try
            {
                var src = new UserSetting { Category = Category.World, ContentType = MilariaNews.ContentType.Weather,
                    NotifyNews = false, UpdateInterval = TimeSpan.FromMinutes(5), Startup = true };
                src.Save();
                using (var run = Registry.CurrentUser.OpenSubKey(Run))
                    Assert.Equal("\"/opt/milaria/MilariaNewsProxy.exe\"", run.GetValue("MilariaNews"));

                // A fresh instance shows the values come back from the registry and not from
                // memory.
                var dest = new UserSetting();
                dest.Load();
                Assert.Equal(Category.World, dest.Category);
                Assert.Equal(MilariaNews.ContentType.Weather, dest.ContentType);
                Assert.False(dest.NotifyNews);
                Assert.Equal(TimeSpan.FromMinutes(5), dest.UpdateInterval);
                Assert.True(dest.Startup);

                // Saving with Startup off and loading again shows the flag is persisted as off.
                dest.Startup = false;
                dest.Save();
                var again = new UserSetting();
                again.Load();
                Assert.False(again.Startup);
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(Root, false); }
        }

        /// <summary>
        /// Keeps the decoded body so tests can compare what reached ParseStream.
        /// </summary>
        class BodyClient : MilariaNews.WebClient
        {
            public string Body;
            /// <summary>
            /// Reads the whole stream as text; the reader is not disposed, which leaves the stream
            /// to WebClient.
            /// </summary>
            protected override void ParseStream(Stream stream) => Body = new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void WebClient_BodyReachesParseStreamAndETagIsSentBack()
        {
            var port = Loopback.FreePort();
            var prefix = $"http://127.0.0.1:{port}/";
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                string seen = null;
                // Serves requests until one for "/next" arrives. Each answer carries ETag "v1".
                // The body is "hello news" for "/feed" and the path without slashes otherwise, so
                // "/next" answers "next".
                var serve = Task.Run(() =>
                {
                    for (var i = 0; ; ++i)
                    {
                        var ctx = server.GetContext();
                        var path = ctx.Request.Url.AbsolutePath;
                        // The second request (i == 1) repeats "/feed", so its If-None-Match shows
                        // whether the ETag from the first answer was sent back.
                        if (i == 1) seen = ctx.Request.Headers["If-None-Match"];
                        // Keeps "/slow" busy for a second so the next GetAsync arrives while it is
                        // still running.
                        if (path == "/slow") Thread.Sleep(1000);
                        ctx.Response.AddHeader("ETag", "\"v1\"");
                        var data = System.Text.Encoding.UTF8.GetBytes(path == "/feed" ? "hello news" : path.Trim('/'));
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                        ctx.Response.Close();
                        if (path == "/next") return;
                    }
                });

                var client = new BodyClient();
                client.Get(new Uri(prefix + "feed"));
                Assert.Equal("hello news", client.Body);
                Assert.Equal("\"v1\"", client.ETag);
                client.Get(new Uri(prefix + "feed"));
                Assert.Equal("\"v1\"", seen);

                // A fetch asked for while another runs takes its place once that one has ended.
                RunWorkerCompletedEventArgs done = null;
                // Both completion handlers write the same variable; the test only needs one
                // completion without error and the body from "/next".
                client.GetAsync(new Uri(prefix + "slow"), (s, e) => done = e);
                client.GetAsync(new Uri(prefix + "next"), (s, e) => done = e);
                Assert.True(Ui.WaitFor(() => done != null));
                Assert.Null(done.Error);
                Assert.Equal("next", client.Body);
                // The server loop ends only after serving "/next", so this also shows that the
                // replacing fetch reached the server.
                Assert.True(serve.Wait(5000));
            }

            // A body that breaks off reaches the caller as an error, not as an empty success.
            var raw = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, read back from LocalEndpoint for the
            // request URL.
            raw.Start();
            var answer = Task.Run(() =>
            {
                using (var peer = raw.AcceptTcpClient())
                {
                    var stream = peer.GetStream();
                    var reader = new StreamReader(stream);
                    // Skips the request headers up to their blank line, so the reply goes out
                    // after the whole request was read.
                    while (reader.ReadLine() != "") { }
                    // "zz" is not a hex chunk size, and the connection closes right after it, so
                    // the body can never be read to its end.
                    var data = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\nzz\r\n");
                    stream.Write(data, 0, data.Length);
                }
            });
            Assert.Throws<WebException>(() => new BodyClient().Get(new Uri($"http://127.0.0.1:{((IPEndPoint)raw.LocalEndpoint).Port}/feed")));
            raw.Stop();
        }
    }
}
