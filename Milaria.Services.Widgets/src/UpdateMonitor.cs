/*
 * Checks for updates of the widget itself and downloads remote settings, starting both with the
 * same delay. The constructor creates an UpdateClient from the settings, plus an
 * UpdateMessageMonitor for "cubewidget" and a RemoteSettingMonitor, each with three retries one
 * minute apart, and keeps both subscriptions in one list. Reset delays the start by whatever is
 * left of the interval since the last check. WhenReceived records the check time and publishes an
 * update notice when the message asks for one. WhenRemoteSettingReceived passes each remote
 * setting to the client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net.Http.Synchronous;
using Milaria.Services.Updates;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// UpdateMonitor
    /// 
    /// <summary>
    /// ソフトウェアの更新管理用通知機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class UpdateMonitor : MonitorBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="settings">設定</param>
        /// <param name="callback">通知用コールバック関数</param>
        ///
        /* ----------------------------------------------------------------- */
        public UpdateMonitor(SettingFolder settings, NoticeCallback callback)
        {
            _callback = callback;
            // Reset and WhenReceived read and write LastChecked and NoticeLocation through this
            // client's Settings.
            _client   = new UpdateClient(settings);

            _inner = new UpdateMessageMonitor("cubewidget", settings.Version)
            {
                RetryCount    = 3,
                RetryInterval = TimeSpan.FromMinutes(1)
            };

            _rsmon = new RemoteSettingMonitor(settings.Version)
            {
                RetryCount = 3,
                RetryInterval = TimeSpan.FromMinutes(1)
            };

            // Update messages are handled synchronously through SubscribeSync, while remote
            // settings go to an async handler through Subscribe.
            _subscriber.Add(_inner.SubscribeSync(WhenReceived));
            _subscriber.Add(_rsmon.Subscribe(WhenRemoteSettingReceived));
        }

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
        /// <remarks>
        /// 最終アクセス時刻から Interval を経過している場合は直ちに開始
        /// します。経過していない場合は、残りの時間が経過した後に開始します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public override void Reset()
        {
            // The remaining wait is the inner interval minus the time since LastChecked, and never
            // below zero. For example, with a 24-hour interval and a check 20 hours ago the delay
            // is 4 hours. With a check 30 hours ago, rest is -6 hours, so both monitors start at
            // once.
            var diff = DateTime.Now - _client.Settings.Value.LastChecked;
            var rest = _inner.Interval - diff;

            Reset(rest > TimeSpan.Zero ? rest : TimeSpan.Zero);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Reset
        /// 
        /// <summary>
        /// 監視モニタをリセットします。
        /// </summary>
        /// 
        /// <param name="delay">初期遅延時間</param>
        /// 
        /* ----------------------------------------------------------------- */
        public void Reset(TimeSpan delay)
        {
            // Both monitors get the same delay; _rsmon then repeats on its own one-day interval.
            _inner.Start(delay);
            _rsmon.Start(delay);
        }

        /* ---------------------------------------------------------------- */
        ///
        /// Dispose
        /// 
        /// <summary>
        /// リソースを解放します。
        /// </summary>
        /// 
        /// <param name="disposing">
        /// マネージオブジェクトを解放するかどうか
        /// </param>
        ///
        /* ----------------------------------------------------------------- */
        protected override void Dispose(bool disposing)
        {
            if (!disposing) return;
            // Subscriptions are disposed before the monitors, so both handlers are detached before
            // either monitor is disposed.
            foreach (var s in _subscriber) s.Dispose();
            _inner.Dispose();
            _rsmon.Dispose();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenReceived
        /// 
        /// <summary>
        /// メッセージ受信時の処理を行います。
        /// </summary>
        /// 
        /// <param name="uri">URI オブジェクト</param>
        /// <param name="value">受理したインスタンス</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(Uri uri, UpdateMessage value)
        {
            // LastChecked is updated on every message, with or without a notice, so the next Reset
            // counts the interval from this moment.
            _client.Settings.Value.LastChecked = DateTime.Now;

            // A notice is published only when the message sets Notice, and its link is the
            // message's Uri.
            if (value.Notice) Publish(NoticeFactory.CreateForUpdate(
                "MilariaWidget",
                value.Uri.ToString(),
                _client.Settings.Value.NoticeLocation,
                _callback
            ));

            Logger.Debug($"[UpdateMessage] Version:{value.Version}, Notice:{value.Notice}");
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenRemoteSettingReceived
        /// 
        /// <summary>
        /// リモート設定のダウンロード時の処理を行います。
        /// </summary>
        /// 
        /// <param name="uri">URI オブジェクト</param>
        /// <param name="value">受理したインスタンス</param>
        ///
        /* ----------------------------------------------------------------- */
        private async Task WhenRemoteSettingReceived(Uri uri, RemoteSetting value)
        {
            Logger.Debug("[RemoteSettings] Version:" + value.Version);
            // The handler awaits RunAsync, so the task it returns completes only after the client
            // has finished with the setting.
            await _client.RunAsync(value);
        }

        #endregion

        #region Fields
        private readonly UpdateClient _client;
        private readonly UpdateMessageMonitor _inner;
        private readonly RemoteSettingMonitor _rsmon;
        private readonly List<IDisposable> _subscriber = new List<IDisposable>();
        private readonly NoticeCallback _callback;
        #endregion
    }
}
