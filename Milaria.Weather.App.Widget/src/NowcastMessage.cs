/*
 * Immutable message that passes a fetched Nowcast value to its receiver along with the X and Y of
 * the balloon centre where it should appear. The constructor fixes all three values and exposes
 * them read-only. The constructor's argument order (value, x, y) differs from the order the
 * properties are assigned, which has no effect because the properties are independent.
 */
using Milaria;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// NowcastMessage
    /// 
    /// <summary>
    /// 天気ナウキャスト情報を更新するためのメッセージです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class NowcastMessage : GalaSoft.MvvmLight.Messaging.MessageBase
    {
        /* ----------------------------------------------------------------- */
        ///
        /// NowcastMessage
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public NowcastMessage(Nowcast value, int x, int y)
        {
            X     = x;
            Y     = y;
            Value = value;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Value
        /// 
        /// <summary>
        /// ナウキャストの情報を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public Nowcast Value { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// X/Y
        /// 
        /// <summary>
        /// 吹き出しの中心部分の座標を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public int X { get; }
        public int Y { get; }
    }
}
