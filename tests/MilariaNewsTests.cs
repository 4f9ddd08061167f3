using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Win32;
using MilariaNews;
using Xunit;

namespace Milaria.Tests
{
    public class MilariaNewsTests
    {
        const string Root = @"Software\ZennoNia\MilariaNews";
        const string Run = @"Software\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void UserSetting_SavedValuesAreReadBackAndStartupFollows()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            using (var lm = Registry.LocalMachine.CreateSubKey(Root)) lm.SetValue("InstallDirectory", "/opt/milaria");
            try
            {
                var src = new UserSetting { Category = Category.World, ContentType = MilariaNews.ContentType.Weather,
                    NotifyNews = false, UpdateInterval = TimeSpan.FromMinutes(5), Startup = true };
                src.Save();
                using (var run = Registry.CurrentUser.OpenSubKey(Run))
                    Assert.Equal("\"/opt/milaria/MilariaNewsProxy.exe\"", run.GetValue("MilariaNews"));

                var dest = new UserSetting();
                dest.Load();
                Assert.Equal(Category.World, dest.Category);
                Assert.Equal(MilariaNews.ContentType.Weather, dest.ContentType);
                Assert.False(dest.NotifyNews);
                Assert.Equal(TimeSpan.FromMinutes(5), dest.UpdateInterval);
                Assert.True(dest.Startup);

                dest.Startup = false;
                dest.Save();
                var again = new UserSetting();
                again.Load();
                Assert.False(again.Startup);
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(Root, false); }
        }

        class BodyClient : MilariaNews.WebClient
        {
            public string Body;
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
                var serve = Task.Run(() =>
                {
                    for (var i = 0; i < 2; ++i)
                    {
                        var ctx = server.GetContext();
                        seen = ctx.Request.Headers["If-None-Match"];
                        ctx.Response.AddHeader("ETag", "\"v1\"");
                        var data = System.Text.Encoding.UTF8.GetBytes("hello news");
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                        ctx.Response.Close();
                    }
                });

                var client = new BodyClient();
                client.Get(new Uri(prefix + "feed"));
                Assert.Equal("hello news", client.Body);
                Assert.Equal("\"v1\"", client.ETag);
                client.Get(new Uri(prefix + "feed"));
                Assert.True(serve.Wait(5000));
                Assert.Equal("\"v1\"", seen);
            }
        }
    }
}
