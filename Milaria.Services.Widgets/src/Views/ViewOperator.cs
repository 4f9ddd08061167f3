/*
 * Ends the application: it records an exit code, closes the given view, and then stops the Windows
 * Forms message loops. The exit code is set first, so it is already in place when the process
 * ends.
 */
using System;
using Milaria.Forms;

namespace Milaria.Services.Widgets.Views
{
    /* ----------------------------------------------------------------- */
    /// <summary>
    /// ViewOperator
    /// </summary>
    /// 
    /// <remarks>
    /// 表示View用の拡張クラスです。
    /// </remarks>
    ///
    /* ----------------------------------------------------------------- */
    public static class ViewOperator
    {
        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Exit
        /// </summary>
        /// 
        /// <remarks>
        /// ウィンドウを終了し、アプリケーションのメッセージループを
        /// 停止します。
        /// </remarks>
        /// 
        /// <param name="view">IForm インスタンス</param>
        /// <param name="code">終了コード</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Exit(this IForm view, ExitCode code)
        {
            Environment.ExitCode = (int)code;
            view.Close();
            // This stops the message loops on every thread and closes their windows, not just the
            // view above.
            System.Windows.Forms.Application.Exit();
        }
    }
}
