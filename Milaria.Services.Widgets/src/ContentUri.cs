/*
 * Maps content types and a few fixed destinations to the web addresses the widget opens. Most
 * methods return one constant address. GetGeneralUri and GetNewsUri build a page address from the
 * lowercased enum name, GetClockUri puts the offset's total seconds with three decimals into the
 * query, and GetStartupUri picks the home or search page by view mode and tags it with
 * utm_term=startup. The Get overloads all funnel into GetContentUri, which picks a base address
 * from the type, and then append the supplied query pairs with With; Get<T> turns its single value
 * into a string with ToString.
 */
using System;
using System.Collections.Generic;
using Milaria.Conversions;
using Milaria.Net35;
using Milaria.Services.Weather;
using Milaria.Services.Widgets.Conversions;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContentUri
    ///
    /// <summary>
    /// ニュースの種類を表す ContentType から、対応するコンテンツの
    /// 位置を表す URI へ変換するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class ContentUri
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// GetGeneralUri
        ///
        /// <summary>
        /// 天気・占い・時計等のアクセス先 URI を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetGeneralUri(ContentType type) =>
            new Uri($"https://news.vendor.example/app/{type.ToString().ToLower()}.html");

        /* ----------------------------------------------------------------- */
        ///
        /// GetFxUri
        ///
        /// <summary>
        /// 為替チャートを表す URI を取得します。
        /// </summary>
        /// 
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetFxUri() =>
            new Uri("https://news.vendor.example/app/fxnews.html");

        /* ----------------------------------------------------------------- */
        ///
        /// GetNewsUri
        ///
        /// <summary>
        /// ニュースを表す URI を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類</param>
        /// <param name="kind">ニュースの種類</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetNewsUri(ContentType type, string kind) =>
            new Uri($"https://news.vendor.example/app/news.html?category={type.ToString().ToLower()}&data={kind}");

        /* ----------------------------------------------------------------- */
        ///
        /// GetLogoUri
        ///
        /// <summary>
        /// ロゴを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetLogoUri() => new Uri("https://s.vendor.example/");

        /* ----------------------------------------------------------------- */
        ///
        /// GetHelpUri
        ///
        /// <summary>
        /// ヘルプを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetHelpUri() =>
            new Uri("https://www.vendor.example/lab/news/help.php");

        /* ----------------------------------------------------------------- */
        ///
        /// GetInformationUri
        ///
        /// <summary>
        /// お知らせを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetInformationUri() =>
            new Uri("https://www.vendor.example/lab/news/news.php");

        /* ----------------------------------------------------------------- */
        ///
        /// GetClockUri
        ///
        /// <summary>
        /// 時計を表す URI を取得します。
        /// </summary>
        /// 
        /// <param name="offset">現在時刻との差異</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetClockUri(TimeSpan offset) =>
            new Uri(string.Format("https://s.vendor.example/timer.php?t={0:f3}", offset.TotalSeconds));

        /* ----------------------------------------------------------------- */
        ///
        /// GetUpdateMessageUri
        ///
        /// <summary>
        /// 更新の情報を表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetUpdateMessageUri() =>
            new Uri("https://www.vendor.example/lab/news/update.php");

        /* ----------------------------------------------------------------- */
        ///
        /// GetRemoteSettingsUri
        ///
        /// <summary>
        /// サーバから受信する設定ファイルを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri GetRemoteSettingsUri() =>
            new Uri("https://www.vendor.example/lab/news/setting.v2.json");

        /* ----------------------------------------------------------------- */
        ///
        /// GetNewsHeadlineUri
        ///
        /// <summary>
        /// ニュースヘッドラインを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri GetNewsHeadlineUri() =>
            new Uri("https://news.vendor.example/app/data/right_column.json");

        /* ----------------------------------------------------------------- */
        ///
        /// GetProviderUri
        ///
        /// <summary>
        /// 情報提供社のサイトを表す URI を取得します。
        /// </summary>
        /// 
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetProviderUri() => new Uri("https://s.vendor.example/widget/");

        /* ----------------------------------------------------------------- */
        ///
        /// GetHomeUri
        ///
        /// <summary>
        /// ホームを表す URI を取得します。
        /// </summary>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetHomeUri() => new Uri("https://s.vendor.example/");

        /* ----------------------------------------------------------------- */
        ///
        /// GetHomeUri
        ///
        /// <summary>
        /// ホームを表す URI を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetHomeUri(ContentType type) =>
            type.IsNewsCategory() ? new Uri("https://news.vendor.example/") : GetHomeUri();

        /* ----------------------------------------------------------------- */
        ///
        /// GetStartupUri
        ///
        /// <summary>
        /// 起動時に参照する URI を取得します。
        /// </summary>
        /// 
        /// <param name="mode">表示モード</param>
        /// 
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri GetStartupUri(ViewMode mode) => (mode == ViewMode.Normal ?
            GetHomeUri() : new Uri("https://s.vendor.example/search/")).With("utm_term", "startup");

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        ///
        /// <summary>
        /// ContentType から対応する URI を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri Get(ContentType  type) => 
            Get(type, new Dictionary<string, string>());

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        ///
        /// <summary>
        /// ContentType から対応する URI を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        /// <param name="key">クエリ文字列のキー</param>
        /// <param name="value">クエリ文字列の値</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri Get<T>(ContentType type, string key, T value) =>
            Get(type, new Dictionary<string, string> { { key, value.ToString() } });

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        ///
        /// <summary>
        /// ContentType から対応する URI を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        /// <param name="query">クエリ文字列</param>
        ///
        /// <returns>URI</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri Get(ContentType type, IDictionary<string, string> query) =>
            GetContentUri(type)?.With(query);

        /* ----------------------------------------------------------------- */
        ///
        /// GetContentUri
        /// 
        /// <summary>
        /// コンテンツの種類から対象となるコンテンツの URI を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>URI</returns>
        /// 
        /* ----------------------------------------------------------------- */
        private static Uri GetContentUri(ContentType type)
        {
            // The switch keys on type.GetContent(), yet the news branch still tests the original
            // type for the Ranking flag, so a flagged news type reaches the news case and keeps
            // its ranking choice. A new ContentType value must be added to one of these case
            // groups, or Get returns null for it.
            switch (type.GetContent())
            {
                // These five types share one pattern: the page name is the lowercased content name
                // plus .html, so Clock gives clock.html under the app folder.
                case ContentType.Weather:
                case ContentType.Fortune:
                case ContentType.Clock:
                case ContentType.Welcome:
                case ContentType.Online:
                    // Passing type.GetContent() instead of type limits the page name to the bare
                    // content name, the same value the switch matched.
                    return GetGeneralUri(type.GetContent());
                // Rss is routed to the fixed exchange-rate chart page, not to a page derived from
                // its name.
                case ContentType.Rss:
                    return GetFxUri();
                // Each news category goes to the shared news page, with the lowercased content
                // name as the category parameter.
                case ContentType.Contents1:
                case ContentType.Topics:
                case ContentType.Science:
                case ContentType.Business:
                case ContentType.It:
                case ContentType.Contents3:
                case ContentType.International:
                case ContentType.Entertainment:
                case ContentType.Sports:
                case ContentType.Local:
                case ContentType.Contents2:
                case ContentType.Contents4:
                case ContentType.Contents5:
                case ContentType.Contents6:
                    // A type carrying the Ranking flag asks for data=ranking and any other asks
                    // for data=topics. For example, Sports with Ranking gives
                    // category=sports&data=ranking, and plain Sports gives
                    // category=sports&data=topics.
                    return type.HasFlag(ContentType.Ranking) ?
                        GetNewsUri(type.GetContent(), "ranking") :
                        GetNewsUri(type.GetContent(), "topics");
                // Logo, Help and Information ignore any flags and map to fixed pages shared with
                // GetLogoUri, GetHelpUri and GetInformationUri.
                case ContentType.Logo:
                    // The logo destination is the same address that GetHomeUri() returns without a
                    // type.
                    return GetLogoUri();
                case ContentType.Help:
                    return GetHelpUri();
                case ContentType.Information:
                    return GetInformationUri();
            }

            // Every other content value lands here; the null-conditional call in Get then returns
            // null instead of calling With, so any caller of Get must handle a null result.
            return null;
        }

        #endregion
    }
}
