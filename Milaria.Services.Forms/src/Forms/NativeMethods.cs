/*
 * Declares the Win32 entry points the forms code calls directly. The kernel32 group gets a handle
 * to the running process and sets that process's working-set limits. The user32 group moves, sizes
 * or reorders a window. An int overload wraps the limits into pointer-sized values for callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Milaria.Services.Forms.Kernel32
{
    /* --------------------------------------------------------------------- */
    ///
    /// NativeMethods
    ///
    /// <summary>
    /// kernel32.dll の関数を定義します。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    internal static class NativeMethods
    {
        /// <summary>
        /// Returns a pseudo-handle for the calling process, which needs no CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// SetLastError lets a false result be explained through Marshal.GetLastWin32Error, and the
        /// Bool return maps the 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetProcessWorkingSetSize(IntPtr hProcess, IntPtr dwMinimumWorkingSetSize, IntPtr dwMaximumWorkingSetSize);

        /// <summary>
        /// Passing -1 for both sizes becomes (SIZE_T)-1 on either bitness, which asks Windows to
        /// trim the working set as far as it can.
        /// </summary>
        public static bool SetProcessWorkingSetSize(IntPtr hProcess, int min, int max) =>
            SetProcessWorkingSetSize(hProcess, new IntPtr(min), new IntPtr(max));
    }
}

namespace Milaria.Services.User32
{
    /* --------------------------------------------------------------------- */
    ///
    /// NativeMethods
    ///
    /// <summary>
    /// user32.dll の関数を定義します。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    internal static class NativeMethods
    {
        /// <summary>
        /// uFlags chooses which of position, size and z-order take effect.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
            int x, int y, int cx, int cy, uint uFlags);
    }
}
