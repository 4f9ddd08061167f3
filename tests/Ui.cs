/*
 * Test helpers for Windows Forms code. WaitFor polls a condition every 20 ms while pumping pending
 * messages, and Pump pumps for a fixed time. Find and Field reach controls and private instance
 * fields by name.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Milaria.Tests
{
    /// Runs the Windows Forms message loop of the test thread until a condition holds.
    static class Ui
    {
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            // The condition is checked before the deadline, so a condition that already holds
            // returns true even when ms is zero.
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int ms) => WaitFor(() => false, ms);

        public static T Find<T>(Control root, string name) where T : Control =>
            root.Controls.Find(name, true).OfType<T>().First();

        public static T Field<T>(object src, string name) =>
            (T)src.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(src);
    }
}
