// Stand-in for the maker's logging library (namespace Milaria.Log): writes each entry to
// <LocalApplicationData>/ZennoNia/MilariaNews/Log/<program>.log and to Trace.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Milaria.Log
{
    public static class Logger
    {
        public static void Configure()
        {
            try
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "ZennoNia", "MilariaNews", "Log");
                Directory.CreateDirectory(dir);
                var name = Assembly.GetEntryAssembly()?.GetName().Name ?? Process.GetCurrentProcess().ProcessName;
                Trace.Listeners.Add(new TextWriterTraceListener(Path.Combine(dir, name + ".log")));
                Trace.AutoFlush = true;
            }
            catch (Exception err) { Trace.WriteLine(err); }
        }

        public static void ObserveTaskException() =>
            TaskScheduler.UnobservedTaskException += (s, e) => Error(typeof(Logger), e.Exception);

        public static void Debug(Type type, object message) => Write("DEBUG", type, message);
        public static void Info(Type type, object message) => Write("INFO", type, message);
        public static void Info(Type type, Assembly asm) => Write("INFO", type, $"{asm.GetName().Name} {asm.GetName().Version} CLR {Environment.Version}");
        public static void Warn(Type type, object message) => Write("WARN", type, message);
        public static void Error(Type type, object message) => Write("ERROR", type, message);

        private static void Write(string level, Type type, object message) =>
            Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {type?.Name} {message}");
    }

    public static class LoggerExtension
    {
        public static void LogDebug(this object src, string message) => Logger.Debug(src?.GetType(), message);
        public static void LogDebug(this object src, Exception err) => Logger.Debug(src?.GetType(), err);
        public static void LogWarn(this object src, string message) => Logger.Warn(src?.GetType(), message);
        public static void LogWarn(this object src, Exception err) => Logger.Warn(src?.GetType(), err);
        public static void LogError(this object src, Exception err) => Logger.Error(src?.GetType(), err);
        public static void LogError(this object src, string message, Exception err) => Logger.Error(src?.GetType(), $"{message} {err}");

        /// <summary>Runs the action; an exception it throws is logged as a warning.</summary>
        public static void LogWarn(this object src, Action action)
        {
            try { action(); }
            catch (Exception err) { src.LogWarn(err); }
        }
    }
}
