using Milaria;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// CommandMessage
    /// 
    /// <summary>
    /// ユーザが何らかのアクションをしたことを通知するためのメッセージ
    /// です。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class CommandMessage : GalaSoft.MvvmLight.Messaging.MessageBase
    {
        /* ----------------------------------------------------------------- */
        ///
        /// CommandMessage
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public CommandMessage(string command) { Command = command; }

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        /// 
        /// <summary>
        /// コマンドの内容を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Command { get; }
    }
}
