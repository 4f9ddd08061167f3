/*
 * Watches for newer versions of installed products and raises at most one update notice per
 * received message. The constructor builds a ProductMonitor that polls every 120 minutes, with
 * three retries one minute apart, and subscribes WhenReceived to it. Reset starts or stops that
 * monitor from the notice flags in the settings. On each message, WhenReceived compares the
 * received product list with the installed one from the getter, which by default is
 * ProductCollection.FromRegistry, and publishes through MonitorBase.Publish. Names already
 * announced are kept in _used, which is emptied once _expired has passed, so a product is not
 * announced again within that window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net.Http.Synchronous;
using Milaria.Services.Updates;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// EolMonitor
    /// 
    /// <summary>
    /// サポートの終了通知を監視するための機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class EolMonitor : MonitorBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// EolMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="settings">設定</param>
        /// <param name="callback">通知用コールバック関数</param>
        ///
        /* ----------------------------------------------------------------- */
        public EolMonitor(SettingFolder settings, NoticeCallback callback) :
            this(settings, callback, ProductCollection.FromRegistry) { }

        /* ----------------------------------------------------------------- */
        ///
        /// EolMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="settings">設定</param>
        /// <param name="callback">通知用コールバック関数</param>
        /// <param name="getter">インストール済みソフトウェア情報取得用関数</param>
        ///
        /* ----------------------------------------------------------------- */
        public EolMonitor(SettingFolder settings, NoticeCallback callback, Func<ProductCollection> getter)
        {
            _settings = settings;
            _callback = callback;
            _getter   = getter;

            // Polling is started only through Reset, which calls Start with a delay.
            _inner = new ProductMonitor(settings.Version)
            {
                Interval      = TimeSpan.FromMinutes(120),
                RetryInterval = TimeSpan.FromMinutes(1),
                RetryCount    = 3
            };

            // The subscription is kept so that Dispose can detach WhenReceived before the inner
            // monitor is disposed.
            _subscriber = _inner.SubscribeSync(WhenReceived);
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
        /// 監視プログレスが存在する場合は、128 分後に開始します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public override void Reset() => Reset(TimeSpan.FromMinutes(128));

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
            // HasFlag with the combined value is true only when both Enabled and Eol are set, so
            // clearing either one stops the monitor. For example, Notice = Enabled | News leads to
            // Stop.
            var flags = NoticeType.Enabled | NoticeType.Eol;
            if (_settings.Value.Notice.HasFlag(flags)) _inner.Start(delay);
            else _inner.Stop();
        }

        /* ----------------------------------------------------------------- */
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
            // With disposing false the method returns at once, leaving the managed members
            // untouched.
            if (!disposing) return;
            // The subscription is removed first, so WhenReceived is detached before the
            // ProductMonitor is disposed.
            _subscriber.Dispose();
            _inner.Dispose();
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
        private void WhenReceived(Uri uri, ProductCollection value)
        {
            // _expired starts at construction time, so the first message clears the still-empty
            // name list and opens a 299-minute window. For example, a first message at 10:00 sets
            // _expired to 14:59. Names recorded after that are skipped until the first message
            // after 14:59 clears them.
            if (DateTime.Now > _expired)
            {
                _used.Clear();
                _expired = DateTime.Now.AddMinutes(299);
            }

            var loc      = _settings.Value.NoticeLocation;
            // With no installed products the message is dropped without adding names.
            var current  = _getter.Invoke();
            if (current.Items.Count <= 0) return;

            // Received products are scanned in order. The first one that is installed, not yet
            // announced and newer than the installed copy gets the notice, and the loop then
            // stops. Later candidates wait for a following message.
            foreach (var prod in value.Items)
            {
                if (_used.Contains(prod.Name)) continue;

                // Names are matched with ==, an exact ordinal comparison, and the first installed
                // entry with that name is used.
                var src = current.Items.FirstOrDefault(s => s.Name == prod.Name);
                // Compare is positive only when SoftwareVersionComparer ranks the received version
                // above the installed one. Equal or older versions, and products not installed,
                // are skipped without being added to _used.
                if (src == null || Compare(prod.Version, src.Version) <= 0) continue;

                Publish(NoticeFactory.CreateForUpdate(prod.Name, prod.Location, loc, _callback));
                // Recording the name keeps this product from being announced again until _expired
                // passes and the list is cleared.
                _used.Add(prod.Name);
                break;
            }

            // Logs the number of installed products and the number of names announced in the
            // current window.
            Logger.Debug($"Items:{current.Items.Count}, Used:{_used.Count}");
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Compare
        /// 
        /// <summary>
        /// バージョン番号を比較します。
        /// </summary>
        /// 
        /// <param name="src">比較対象</param>
        /// <param name="cmp">比較先</param>
        /// 
        /// <remarks>
        /// src の値が cmp より大きい値の場合は 1 を返します。
        /// src と cmp の値が等しい場合は 0 を返します。
        /// src の値が cmp より小さい値の場合は -1 を返します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private int Compare(string src, string cmp) =>
            _cmp.Compare(new SoftwareVersion(src), new SoftwareVersion(cmp));

        #endregion

        #region Fields
        private readonly SettingFolder _settings;
        private readonly ProductMonitor _inner;
        /// <summary>
        /// Holds product names, not versions, so once a product has been announced, even a newer
        /// release of it waits until the window expires.
        /// </summary>
        private readonly List<string> _used = new List<string>();
        private readonly SoftwareVersionComparer _cmp= new SoftwareVersionComparer();
        private readonly IDisposable _subscriber;
        private readonly NoticeCallback _callback;
        /// <summary>
        /// Called on every message to supply the installed products, which lets a caller replace
        /// the registry lookup.
        /// </summary>
        private readonly Func<ProductCollection> _getter;
        private DateTime _expired = DateTime.Now;
        #endregion
    }
}
