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

        /// A tiny program that writes its arguments to the file named as it is built.
        public static void WriteRecorder(string exe, string record)
        {
            var src = "class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" +
                      record + "\", string.Join(\" \", a)); } }";
            var opts = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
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
