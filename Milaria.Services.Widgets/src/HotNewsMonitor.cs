/*
 * Polls the "hot/top" article feed every 20 minutes and shows at most one hot-news notice per
 * fetch. The caller passes in the list of already-used articles. On each fetch, WhenReceived
 * rebuilds that list under a lock so it keeps only used articles still present in the feed. It
 * then picks the first unseen article in feed order, marks it used and publishes it. Reset starts
 * the monitor after 18 minutes by default when both the Enabled and HotNews notice flags are set,
 * and stops it otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net.Http.Synchronous;
using Milaria.Services.News;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// HotNewsMonitor
    /// 
    /// <summary>
    /// 急上昇ニュース用の監視機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class HotNewsMonitor : MonitorBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// HotNewsMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="settings">設定</param>
        /// <param name="used">処理済み項目</param>
        /// <param name="callback">通知用コールバック関数</param>
        ///
        /* ----------------------------------------------------------------- */
        public HotNewsMonitor(SettingFolder settings, IList<Article> used, NoticeCallback callback)
        {
            _settings = settings;
            // _used is the caller's list object, not a copy, so changes made here are visible to
            // anyone else holding that list.
            _used     = used;
            _callback = callback;

            _inner = new ArticleMonitor("hot/top", settings.Version)
            {
                Interval      = TimeSpan.FromMinutes(20),
                RetryInterval = TimeSpan.FromMinutes(1),
                RetryCount    = 3
            };

            // Kept so that Dispose can detach WhenReceived before disposing the ArticleMonitor.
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
        /// 監視プログレスが存在する場合は、18 分後に開始します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public override void Reset() => Reset(TimeSpan.FromMinutes(18));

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
            // HasFlag returns true only when both flags are set; if either is missing, the monitor
            // is stopped.
            var flags = NoticeType.Enabled | NoticeType.HotNews;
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
            if (!disposing) return;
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
        /// <param name="src">受理したインスタンス</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(Uri uri, IEnumerable<Article> src)
        {
            // targets is capped at one entry, so it holds at most the first unseen article in feed
            // order.
            var targets = new List<Article>();
            var cmp = new ArticleComparer();

            // The lock is taken on the shared list object itself. Any other code that locks the
            // same object, as NewsMonitor does on the shared list it is given, waits while the
            // list is cleared and refilled.
            lock (_used)
            {
                // A snapshot is taken before Clear, and its articles are re-added only if the
                // current fetch still contains them. For example, used {A, B} with feed [B, C, D]
                // leaves used {B} and makes C the target.
                var old = new List<Article>(_used);
                _used.Clear();

                foreach (var e in src)
                {
                    // Membership is tested with ArticleComparer rather than reference equality, so
                    // a freshly fetched object for an earlier article still counts as used.
                    if (old.Contains(e, cmp)) _used.Add(e);
                    else if (targets.Count < 1) targets.Add(e); // 1件以上は追加しない
                }
            }

            // src is enumerated again here. count is the feed size and items is the number of its
            // articles not yet used, taken before the chosen one is added; for example, 5 fetched
            // with 2 used gives "Items:3/5".
            var count = src.Count();
            var items = count - _used.Count;

            // When every fetched article is already used, or the feed is empty, only a log line is
            // written.
            if (!targets.Any())
            {
                Logger.Debug($"Items:{items}/{count}, Publish:None");
            }
            else
            {
                // targets never holds more than one article, so index is 0 whenever a target
                // exists.
                var index = targets.Count > 1 ?
                            new Random().Next(0, targets.Count - 1) : 0;
                Logger.Debug($"Items:{items}/{count}, " +
                             $"Publish:{index} ({targets[index].Category}, " +
                             $"{targets[index].Source}, " +
                             $"{targets[index].Date}, {targets[index].Count})");

                // The article is marked used, under the lock, before it is published, so it is not
                // offered again.
                lock (_used) _used.Add(targets[index]);
                Publish(NoticeFactory.CreateForHotNews(targets[index], _settings.Value.NoticeLocation, _callback));
            }
        }

        #endregion

        #region Fields
        private readonly SettingFolder _settings;
        private readonly ArticleMonitor _inner;
        private readonly IDisposable _subscriber;
        private readonly IList<Article> _used;
        private readonly NoticeCallback _callback;
        #endregion
    }
}
