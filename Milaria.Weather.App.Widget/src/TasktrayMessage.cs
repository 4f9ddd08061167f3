/*
 * Message requesting a balloon notification. It carries content of type TContent and the balloon
 * text, both kept by the MvvmLight NotificationMessage base, and adds the balloon title. Instances
 * cannot be changed once built. Receivers register for the closed generic type, so the content
 * type chosen by the sender decides which handler gets the message.
 */
using Milaria;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// TasktrayMessage
    /// 
    /// <summary>
    /// バルーンヘルプを表示するためのメッセージです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class TasktrayMessage<TContent> : GalaSoft.MvvmLight.Messaging.NotificationMessage<TContent>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// TasktrayMessage
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public TasktrayMessage(TContent content, string title, string notification) :
            base(content, notification)
        {
            // The base constructor stores the content and the notification text; only the title is
            // kept here.
            Title = title;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Title
        /// 
        /// <summary>
        /// バルーンヘルプのタイトルを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Title { get; }

        #endregion
    }
}
