/*
 * Runs the built MilariaNewsProxy.exe as a separate process and checks two of its start-up jobs.
 * The first copies a staged update, whose folder the registry names, over the application folder;
 * the second starts the tasktray app from the per-user data folder. Both tests point XDG_DATA_HOME
 * at a temp folder. Overwrite is also called in-process to show that a failed copy leaves
 * everything staged for another try.
 */
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Milaria.Services.Widgets.Proxy;
using Xunit;

namespace Milaria.Tests
{
    public class ProxyTests
    {
        /// <summary>
        /// The proxy is copied next to the test assembly, so it is looked up in the base directory.
        /// </summary>
        static string Proxy => Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MilariaNewsProxy.exe");

        [Fact]
        public void AppliesStagedUpdate()
        {
            var app = Loopback.TempFolder();
            var staged = Path.Combine(app, "update");
            Directory.CreateDirectory(staged);
            File.WriteAllText(Path.Combine(staged, "a.dll"), "new");
            File.WriteAllText(Path.Combine(app, "a.dll"), "old");
            // Registry value that tells the proxy where the staged files wait.
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\ZennoNia\MilariaNews\AutoUpdate"))
                key.SetValue("UpdateDirectory", staged);

            var p = Loopback.Run(Proxy, "", ("XDG_DATA_HOME", app));
            Assert.True(p.WaitForExit(30000));

            // The staged "new" replaced "old", the staged folder was removed and no update is
            // pending any more.
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "a.dll")));
            Assert.False(Directory.Exists(staged));
            Assert.False(Overwrite.IsRequired());

            // A file in use stops the copy: the staged files and the key stay for the next start.
            Directory.CreateDirectory(staged);
            File.WriteAllText(Path.Combine(staged, "a.dll"), "newer");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\ZennoNia\MilariaNews\AutoUpdate"))
                key.SetValue("UpdateDirectory", staged);
            // FileShare.None keeps the target locked until the using ends, so the copy fails with
            // an IOException.
            using (File.Open(Path.Combine(app, "a.dll"), FileMode.Open, FileAccess.Read, FileShare.None))
                Assert.ThrowsAny<IOException>(() => Overwrite.Invoke());
            Assert.True(File.Exists(Path.Combine(staged, "a.dll")));
            Assert.True(Overwrite.IsRequired());
            // With the lock gone, the same staged update applies and clears the pending state.
            Overwrite.Invoke();
            Assert.Equal("newer", File.ReadAllText(Path.Combine(app, "a.dll")));
            Assert.False(Overwrite.IsRequired());
        }

        [Fact]
        public void StartsTasktrayFromLocalApplicationData()
        {
            var data = Loopback.TempFolder();
            var dir = Path.Combine(data, "ZennoNia", "MilariaNews");
            Directory.CreateDirectory(dir);
            var record = Path.Combine(data, "ran.txt");
            Loopback.WriteRecorder(Path.Combine(dir, "MilariaNewsApp.exe"), record);

            var p = Loopback.Run(Proxy, "", ("XDG_DATA_HOME", data));
            Assert.True(p.WaitForExit(30000));
            // Polls up to 100 times, 100 ms apart (about ten seconds), since the started app may
            // write the record after the proxy has exited.
            for (var i = 0; i < 100 && !File.Exists(record); ++i) Thread.Sleep(100);
            Assert.True(File.Exists(record));
        }
    }
}
