/*
 * Base class for the notice monitors: it keeps a collection of subscriber callbacks and hands each
 * NoticeMessage to all of them. Consumers call Subscribe with an Action<NoticeMessage> and keep
 * the returned IDisposable. Derived classes call Publish once they have built a message, and
 * implement Reset to start or stop their own polling. Disposal comes from DisposableBase, which
 * the derived monitors extend through Dispose(bool).
 */
using System;
using Milaria.Collections;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// MonitorBase
    /// 
    /// <summary>
    /// 通知用コールバック関数にメッセージを配信する監視モニタの基本クラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public abstract class MonitorBase : DisposableBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MonitorBase
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected MonitorBase() { }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Reset
        /// 
        /// <summary>
        /// 監視モニタをリセットします。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public abstract void Reset();

        /* ----------------------------------------------------------------- */
        ///
        /// Subscribe
        /// 
        /// <summary>
        /// 購読オブジェクトを生成します。
        /// </summary>
        /// 
        /// <param name="callback">通知用コールバック関数</param>
        /// 
        /* ----------------------------------------------------------------- */
        public IDisposable Subscribe(Action<NoticeMessage> callback) =>
            _subscription.Subscribe(callback);

        /* ----------------------------------------------------------------- */
        ///
        /// Publish
        /// 
        /// <summary>
        /// 通知用コールバック関数にメッセージを配信します。
        /// </summary>
        /// 
        /// <param name="src">配信対象のメッセージ</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected void Publish(NoticeMessage src)
        {
            // Each subscriber is invoked in its own Logger.Try call rather than one call around
            // the whole loop, so the loop goes on to the next subscriber whenever Logger.Try
            // returns from a failing one.
            foreach (var cb in _subscription) Logger.Try(() => cb(src));
        }

        #endregion

        #region Fields
        /// <summary>
        /// A single collection per monitor that is never replaced; Subscribe and Publish both work
        /// on it.
        /// </summary>
        private readonly Subscription<Action<NoticeMessage>> _subscription =
            new Subscription<Action<NoticeMessage>>();
        #endregion
    }
}
