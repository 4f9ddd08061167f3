using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Milaria.Tests
{
    static class Loopback
    {
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// Starts the web service stand-in on a data folder and points HttpClientFactory at it.
        public static Milaria.Servers.WebService Serve(string folder)
        {
            var web = new Milaria.Servers.WebService(folder, FreePort());
            web.Start();
            System.Environment.SetEnvironmentVariable("MILARIA_WEB_SERVICE", web.Prefix);
            return web;
        }

        public static void Put(string folder, string address, string content)
        {
            var uri = new System.Uri(address);
            var path = Path.Combine(folder, uri.Host + uri.AbsolutePath.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        public static string TempFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "milaria-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// A tiny program that writes its arguments to the file named as it is built, through a
        /// library beside it (so it runs only where its folder's libraries are found).
        public static void WriteRecorder(string exe, string record)
        {
            var lib = Path.Combine(Path.GetDirectoryName(exe), "Recorder.dll");
            Compile(lib, "public static class R { public static void Write(string[] a) { System.IO.File.WriteAllText(@\"" +
                    record + "\", string.Join(\" \", a)); } }", false);
            Compile(exe, "class P { static void Main(string[] a) { R.Write(a); } }", true, lib);
        }

        /// A stand-in reader (MilariaWidgetBrowser.exe) and an assembly beside it: each run of the
        /// reader adds its arguments as a line to runs.txt, stays while the file "hold" exists, and
        /// exits with the code written in exit.txt (which it removes), else 0.
        public static System.Reflection.Assembly WriteReader(string folder)
        {
            var src = "using System.IO; using System.Threading; class P { static int Main(string[] a) {" +
                "var d = Path.GetDirectoryName(typeof(P).Assembly.Location);" +
                "File.AppendAllText(Path.Combine(d, \"runs.txt\"), string.Join(\" \", a) + \"\\n\");" +
                "while (File.Exists(Path.Combine(d, \"hold\"))) Thread.Sleep(50);" +
                "var e = Path.Combine(d, \"exit.txt\"); if (!File.Exists(e)) return 0;" +
                "var c = int.Parse(File.ReadAllText(e)); File.Delete(e); return c; } }";
            Compile(Path.Combine(folder, "MilariaWidgetBrowser.exe"), src, true);
            var anchor = Path.Combine(folder, "Anchor" + Path.GetRandomFileName().Replace(".", "") + ".dll");
            Compile(anchor, "public class Anchor { }", false);
            return System.Reflection.Assembly.LoadFrom(anchor);
        }

        public static string[] Runs(string folder)
        {
            var path = Path.Combine(folder, "runs.txt");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        static void Compile(string path, string src, bool exe, params string[] references)
        {
            var opts = new CompilerParameters(references) { GenerateExecutable = exe, OutputAssembly = path };
            var res = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(opts, src);
            Assert.False(res.Errors.HasErrors);
        }

        public static Process Run(string exe, string args, params (string, string)[] env)
        {
            var psi = new ProcessStartInfo(exe, args) { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var (k, v) in env) psi.EnvironmentVariables[k] = v;
            return Process.Start(psi);
        }
    }
}
