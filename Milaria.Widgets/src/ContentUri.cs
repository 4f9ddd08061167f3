/*
 * Builds the fixed service URIs the widget uses, keyed by content type. Get reduces a ContentType
 * to its base content through Contents.GetContent, picks a builder in GetContentUri, and appends
 * any query pairs with UriQuery.With. Types with no mapping give null. GetHomeUri chooses the
 * landing page for a content and falls back to the portal home. All news categories share one news
 * page: its category parameter is the lowercased enum name, and its data parameter depends on
 * whether the caller's type carries the Ranking flag.
 */
using System;
using System.Collections.Generic;
using Milaria.Enumerations;
using Milaria.Conversions;

namespace Milaria.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContentUri
    /// 
    /// <summary>
    /// 各コンテンツの URI を保持するための static クラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class ContentUri
    {
        #region Methods

        /* ------------------------------------------------------------- */
        ///
        /// GetGeneralUri
        /// 
        /// <summary>
        /// 天気・占い・時計のアクセス先 URL を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種別</param>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetGeneralUri(ContentType type)
        {
            // The lowercased enum name forms the page name, so Weather gives weather.html under
            // the app path.
            return new Uri("http://news.portal.example/app/" + type.ToString().ToLower() + ".html");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetFxUri
        /// 
        /// <summary>
        /// FX 情報のアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetFxUri()
        {
            return new Uri("http://news.portal.example/app/fxnews.html");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetNewsUri
        /// 
        /// <summary>
        /// コンテンツ種別に対応するニュースのアクセス先 URL を取得し
        /// ます。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種別</param>
        /// <param name="kind">ニュース種別 "ranking" または "topics"</param>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetNewsUri(ContentType type, string kind)
        {
            // The category is the lowercased enum name and kind is inserted as given, so Sports
            // with ranking yields category=sports&data=ranking. Neither value is escaped here.
            return new Uri("http://news.portal.example/app/news.html?" +
                           "category=" + type.ToString().ToLower() +
                           "&data=" + kind);
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetLogoUri
        /// 
        /// <summary>
        /// ロゴのアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetLogoUri()
        {
            return new Uri("http://link.portal.example/?utm_content=widget");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetHelpUri
        /// 
        /// <summary>
        /// ヘルプのアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetHelpUri()
        {
            return new Uri("http://www.portal.example/lab/widget/help.php");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetInformationUri
        /// 
        /// <summary>
        /// 営業情報のアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetInformationUri()
        {
            return new Uri("http://www.portal.example/lab/widget/news.php");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetClockUri
        /// 
        /// <summary>
        /// 時計のアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetClockUri(TimeSpan offset)
        {
            var t = offset.TotalSeconds;
            // The offset is sent as total seconds with three decimals. An offset of 1.5 seconds
            // becomes t=1.500, and a negative offset keeps its minus sign.
            return new Uri(string.Format("http://s.portal.example/timer.php?t={0:f3}", t));
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetUpdateMessageUri
        /// 
        /// <summary>
        /// バージョンアップの情報を取得する URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetUpdateMessageUri()
        {
            return new Uri("http://www.portal.example/lab/widget/update.php");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetRemoteSettingsUri
        /// 
        /// <summary>
        /// リモート設定情報へのアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetRemoteSettingsUri()
        {
            return new Uri("http://www.portal.example/lab/widget/setting.v2.json");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetNewsHeadlineUri
        /// 
        /// <summary>
        /// 見出し情報へのアクセス先 URL を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetNewsHeadlineUri()
        {
            return new Uri("http://news.portal.example/app/data/right_column.json");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetProviderUri
        ///
        /// <summary>
        /// ポータルサイトの URI を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetProviderUri()
        {
            return new Uri("http://s.portal.example/widget/");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetHomeUri
        ///
        /// <summary>
        /// ポータルサイトのホーム URI を取得します。
        /// </summary>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri GetHomeUri()
        {
            return new Uri("http://s.portal.example/");
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetHomeUri
        ///
        /// <summary>
        /// 各カテゴリに対応したニュースサイトのホーム URI を取得します。
        /// </summary>
        ///
        /* ------------------------------------------------------------- */
        public static Uri GetHomeUri(ContentType type)
        {
            // Every news category shares one home page, and that test runs before the per-content
            // switch.
            if (Widgets.Conversions.Contents.IsNewsCategory(type))
            {
                return new Uri("http://news.portal.example/");
            }

            // Other types resolve to their base content. Weather, Fortune, Fx and Uploader each
            // have their own site, and everything else, such as Clock or Help, falls through to
            // the portal home.
            switch (Widgets.Conversions.Contents.GetContent(type))
            {
                case ContentType.Weather:  return new Uri("http://www.tenki-yoho.com/");
                case ContentType.Fortune:  return new Uri("http://www.dailyfortune.jp/");
                case ContentType.Fx:       return new Uri("http://www.fx-news.info/");
                case ContentType.Uploader: return new Uri("https://fileup.portal.example/");
                default:                   break;
            }
            return GetHomeUri();
        }

        /* ------------------------------------------------------------- */
        ///
        /// Get
        /// 
        /// <summary>
        /// 各コンテンツの URI を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種別</param>
        /// 
        /// <returns>コンテンツの URI</returns>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri Get(ContentType type)
        {
            // Delegates with an empty query, so the result is the bare content URI or null.
            return Get(type, new Dictionary<string, string>());
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Get(T)
        /// 
        /// <summary>
        /// 各コンテンツの URI を取得します。
        /// </summary>
        /// 
        /// <typeparam name="T">クエリパラメータの型</typeparam>
        /// <param name="type">コンテンツの種別</param>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        /// 
        /// <returns>コンテンツの URI</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri Get<T>(ContentType type, string key, T value)
        {
            // Builds a one-entry query from the value's ToString; for example, key area with value
            // 13 passes area mapped to 13 to UriQuery.With.
            return Get(type, new Dictionary<string, string> { { key, value.ToString() } });
        }

        /* ------------------------------------------------------------- */
        ///
        /// Get
        /// 
        /// <summary>
        /// 各コンテンツの URI を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種別</param>
        /// 
        /// <returns>コンテンツの URI</returns>
        /// 
        /* ------------------------------------------------------------- */
        public static Uri Get(ContentType type,
            IDictionary<string, string> query)
        {
            Uri dest = GetContentUri(type);
            // Unmapped content types return null before any query is applied, so callers must
            // check for null.
            if (dest == null) return null;
            return UriQuery.With(dest, query);
        }

        /* ------------------------------------------------------------- */
        ///
        /// GetContentUri
        /// 
        /// <summary>
        /// コンテンツ種別に対応する URI を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種別</param>
        /// 
        /* ------------------------------------------------------------- */
        private static Uri GetContentUri(ContentType type)
        {
            // The switch works on the resolved base content, while the Ranking test below reads
            // the caller's original type, so flags beyond the base content matter only for that
            // test.
            var content = Widgets.Conversions.Contents.GetContent(type);
            switch (content)
            {
                case ContentType.Weather:
                case ContentType.Fortune:
                case ContentType.Clock:
                    // Weather, Fortune and Clock share the general page pattern, named after the
                    // content.
                    return GetGeneralUri(content);
                case ContentType.Fx:
                    return GetFxUri();
                case ContentType.Logo:
                    return GetLogoUri();
                case ContentType.Help:
                    return GetHelpUri();
                case ContentType.Information:
                    return GetInformationUri();
                case ContentType.Top:
                case ContentType.Society:
                case ContentType.Politics:
                case ContentType.Economy:
                case ContentType.World:
                case ContentType.Sports:
                    // For the six news categories, the Ranking flag on the caller's type selects
                    // ranking and its absence selects topics. Economy combined with Ranking gives
                    // data=ranking, while plain Economy gives data=topics.
                    if (type.HasFlag(ContentType.Ranking)) return GetNewsUri(content, "ranking");
                    else return GetNewsUri(content, "topics");
                default:
                    // Any other content, including Uploader, has no page here and yields null.
                    return null;
            }
        }

        #endregion
    }
}
