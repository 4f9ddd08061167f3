/*
 * Starts the widget app. It first applies any pending update, then launches the app executable
 * from the user's local application data folder. Each step has its own try block, so a failed
 * update is only traced and the app still starts.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Milaria.Services.Widgets.Proxy
{
    /* --------------------------------------------------------------------- */
    ///
    /// Program
    ///
    /// <summary>
    /// アプリケーションのエントリポイントを表します。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    static class Program
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Main
        ///
        /// <summary>
        /// アプリケーションのメインエントリポイントです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [STAThread]
        static void Main()
        {
            try
            {
                // The update runs before Process.Start, so the executable launched below is the
                // updated copy.
                if (Overwrite.IsRequired()) Overwrite.Invoke();
            }
            catch (Exception err) { Trace.WriteLine(err.ToString()); }

            try
            {
                var src = Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData
                );
                var path = Path.Combine(src, "ZennoNia", "MilariaNews", "MilariaNewsApp.exe");
                // A failure here, such as a missing executable, is only written to trace output.
                // Main returns without waiting for the started app.
                Process.Start(path);
            }
            catch (Exception err) { Trace.WriteLine(err.ToString()); }
        }
    }
}
