/*
 * Ends the application from a form and reports an exit code.
 */
using System.Windows.Forms;
using Milaria.Forms;

namespace Milaria.Widgets.Views
{
    /* ----------------------------------------------------------------------
     * Operations
     *
     * Summary:
     * フォームで使用する拡張メソッド群です。
     *
     * ---------------------------------------------------------------------- */
    public static class Operations
    {
        /* ------------------------------------------------------------------
         * Exit
         *
         * Summary:
         * アプリケーションを終了します。
         *
         * Parameters:
         * view - フォーム
         * code - 終了コード
         *
         * ------------------------------------------------------------------ */
        public static void Exit(this IForm view, ExitCode code)
        {
            // Set before closing, so the process ends with this code instead of the default.
            System.Environment.ExitCode = (int)code;
            view.Close();
            // Closing the form alone may leave other message loops running, so Application.Exit
            // asks all of them to close.
            Application.Exit();
        }
    }
}
