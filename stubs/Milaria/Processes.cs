// Stand-in for the maker's process helpers (namespace Milaria.Forms.Processes): brings the main
// window of another process to the front. Windows does this through user32; elsewhere there is no
// such call, and the window is left where it is.
using System;
using System.Runtime.InteropServices;
using Milaria.Log;

namespace Milaria.Forms.Processes
{
    public static class ProcessExtension
    {
        public static void Activate(this System.Diagnostics.Process src)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
                var handle = src.MainWindowHandle;
                if (handle == IntPtr.Zero) return;
                ShowWindowAsync(handle, 9); // SW_RESTORE
                SetForegroundWindow(handle);
            }
            catch (Exception err) { Logger.Warn(typeof(ProcessExtension), err); }
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
    }
}
