/*
 * Polls the general article feed every 10 minutes and shows at most one news notice per fetch,
 * chosen by age and category. WhenReceived has Classify sort the fetch into six priority tiers.
 * Classify skips articles found in the monitor's own used list or in the shared list passed to the
 * constructor. WhenReceived then picks a random article from the highest non-empty tier, records
 * it in its own list and publishes it. The shared list is only read here, while the own list is
 * rebuilt on each fetch. Reset starts polling after 3 minutes by default when both the Enabled and
 * News flags are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaria.Chrono;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net.Http.Synchronous;
using Milaria.Services.News;
using Milaria.Text;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// NewsMonitor
    /// 
    /// <summary>
    /// ニュース用通知機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class NewsMonitor : MonitorBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// NewsMonitor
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
        public NewsMonitor(SettingFolder settings, IList<Article> used, NoticeCallback callback)
        {
            _settings = settings;
            _callback = callback;
            // _shared is the caller's list object. Articles in it are treated as used, but this
            // class never adds to it.
            _shared   = used;

            _inner = new ArticleMonitor(settings.Version)
            {
                Interval      = TimeSpan.FromMinutes(10),
                RetryInterval = TimeSpan.FromMinutes(1),
                RetryCount    = 3
            };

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
        /// 監視プログレスが存在する場合は、3 分後に開始します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public override void Reset() => Reset(TimeSpan.FromMinutes(3));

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
            var flags = NoticeType.Enabled | NoticeType.News;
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
        /// メッセージ受理時の処理を行います。
        /// </summary>
        /// 
        /// <param name="uri">URI オブジェクト</param>
        /// <param name="src">受理したインスタンス</param>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenReceived(Uri uri, IEnumerable<Article> src)
        {
            // One list per tier, filled by Classify; tier1 has the highest priority.
            var tier1 = new List<Article>();
            var tier2 = new List<Article>();
            var tier3 = new List<Article>();
            var tier4 = new List<Article>();
            var tier5 = new List<Article>();
            var tier6 = new List<Article>();

            Classify(src, _used, tier1, tier2, tier3, tier4, tier5, tier6);

            // count is the fetch size and items the number of fetched articles not already used,
            // taken before the chosen one is added; for example, 12 fetched with 4 used logs
            // "Items:8/12".
            var count = src.Count();
            var items = count - _used.Count;

            // The first non-empty tier wins, so an older or "others" article is shown only when
            // every higher tier is empty. If all six tiers are empty, targets is the empty tier6.
            var targets = tier1.Any() ? tier1 :
                          tier2.Any() ? tier2 :
                          tier3.Any() ? tier3 :
                          tier4.Any() ? tier4 :
                          tier5.Any() ? tier5 : tier6;
            if (!targets.Any())
            {
                Logger.Debug($"Items:{items}/{count}, Publish:None");
            }
            else
            {
                // The upper bound of Random.Next is exclusive, so Next(0, targets.Count) can
                // return any index from 0 to Count - 1; with three targets it returns 0, 1 or 2.
                var index = targets.Count > 1 ?
                            new Random().Next(0, targets.Count) : 0;
                Logger.Debug($"Items:{items}/{count} " +
                             $"({tier1.Count}, {tier2.Count}, {tier3.Count}, {tier4.Count}, " +
                             $"{tier5.Count}, {tier6.Count}), " +
                             $"Publish:{index} ({targets[index].Category}, " +
                             $"{targets[index].Source}, {targets[index].Date})");

                // The chosen article joins the monitor's own list, so the next Classify keeps it
                // out of the tiers for as long as the feed still returns it.
                _used.Add(targets[index]);
                Publish(NoticeFactory.CreateForNews(targets[index], _settings.Value.NoticeLocation, _callback));
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Classify
        /// 
        /// <summary>
        /// 記事を表示順序の優先度に分類します。
        /// </summary>
        /// 
        /// <param name="src">取得した記事一覧</param>
        /// <param name="used">処理済みの記事一覧</param>
        /// <param name="tier1">1時間以内に掲載</param>
        /// <param name="tier2">1時間以内に掲載 (分類: その他)</param>
        /// <param name="tier3">3時間以内に掲載</param>
        /// <param name="tier4">3時間以内に掲載 (分類: その他)</param>
        /// <param name="tier5">6時間以内に掲載</param>
        /// <param name="tier6">6時間以上前に掲載</param>
        /// 
        /* ----------------------------------------------------------------- */
        private void Classify(IEnumerable<Article> src,
            IList<Article> used,
            ICollection<Article> tier1,
            ICollection<Article> tier2,
            ICollection<Article> tier3,
            ICollection<Article> tier4,
            ICollection<Article> tier5,
            ICollection<Article> tier6)
        {
            // Locks the shared list so that code locking the same object cannot change it while it
            // is searched below.
            lock (_shared)
            {
                // used is copied and cleared, then refilled only with fetched articles that were
                // already used here or appear in the shared list. As a result, it drops articles
                // the feed no longer returns.
                var tmp = new List<Article>(used);
                used.Clear();

                var now = DateTime.Now;
                var cmp = new ArticleComparer();

                foreach (var article in src)
                {
                    // An article found only in the shared list is also added to this monitor's own
                    // list.
                    if (tmp.Contains(article, cmp) || _shared.Contains(article, cmp))
                    {
                        used.Add(article);
                        continue;
                    }

                    // Age in hours between now and the article's Date string, which ToLocalTime
                    // converts using the format yyyy-MM-dd HH:mm:ss. A date in the future gives a
                    // negative age and falls into the first band.
                    var diff = now.Subtract(article.Date.ToLocalTime("yyyy-MM-dd HH:mm:ss")).TotalHours;
                    // Band limits are exclusive at 1, 3 and 6 hours. An article 2.5 hours old in
                    // the "others" category goes to tier4. One exactly 3.0 hours old goes to
                    // tier5, and anything 6 hours or older goes to tier6 whatever its category.
                    if (diff < 1.0)
                    {
                        // Only the two newest age bands split on category, matching it to "others"
                        // with FuzzyEquals.
                        if (article.Category.FuzzyEquals("others")) tier2.Add(article);
                        else tier1.Add(article);
                    }
                    else if (diff < 3.0)
                    {
                        if (article.Category.FuzzyEquals("others")) tier4.Add(article);
                        else tier3.Add(article);
                    }
                    else if (diff < 6.0) tier5.Add(article);
                    else tier6.Add(article);
                }
            }
        }

        #endregion

        #region Fields
        private readonly SettingFolder _settings;
        private readonly ArticleMonitor _inner;
        /// <summary>
        /// Created per instance and kept across fetches; Classify prunes it and WhenReceived adds
        /// the chosen article.
        /// </summary>
        private readonly IList<Article> _used = new List<Article>();
        private readonly IList<Article> _shared;
        private readonly IDisposable _subscriber;
        private readonly NoticeCallback _callback;
        #endregion
    }
}
