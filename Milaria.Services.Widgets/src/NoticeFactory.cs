/*
 * Builds the NoticeMessage objects that the monitors publish, with one method per kind of notice.
 * Each method sets the body text, a resource title, a Uri as Value, a 60-second initial delay, a
 * display time, a priority, the caller's location, a style from NoticeStyles and the callback,
 * then returns the message. The news and hot-news variants use the article title as the body and
 * tag the article URL with a utm_content value of "news" or "ranking". The update variant formats
 * the product name into a resource string and uses the given URL unchanged.
 */
using System;
using Milaria.Net;
using Milaria.Services.News;
using Milaria.Services.Updates;
using Milaria.Services.Widgets.Properties;
using Milaria.Text;
using Milaria.Web.Extensions;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// NoticeFactory
    /// 
    /// <summary>
    /// NoticeMessage オブジェクトの生成処理をサポートするための
    /// 機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public static class NoticeFactory
    {
        /* ----------------------------------------------------------------- */
        ///
        /// CreateForNews
        /// 
        /// <summary>
        /// ニュース用メッセージを生成します。
        /// </summary>
        /// 
        /// <param name="src">ニュース記事</param>
        /// <param name="pos">通知の表示位置</param>
        /// <param name="callback">通知用コールバック関数</param>
        /// 
        /* ----------------------------------------------------------------- */
        public static NoticeMessage CreateForNews(Article src, NoticeLocation pos, NoticeCallback callback)
        {
            var dest = new NoticeMessage(src.Title);
            dest.Title = Resources.TitleNews;
            // new Uri throws when src.Url is null or not an absolute URI, so a malformed article
            // URL stops the message from being created. With adds the "news" utm_content tag to
            // the resulting Uri.
            dest.Value = new Uri(src.Url).With("utm_content", "news");
            dest.InitialDelay = TimeSpan.FromSeconds(60);
            // Shown for 100 seconds, the same as hot news; update notices get 90.
            dest.DisplayTime = TimeSpan.FromSeconds(100);
            dest.Priority = NoticePriority.News;
            dest.Location = pos;
            dest.Style = NoticeStyles.News;
            dest.Callback = callback;
            return dest;
        }

        /* -------------------------------------------------------------- */
        ///
        /// CreateForHotNews
        /// 
        /// <summary>
        /// ホットニュース用メッセージを生成します。
        /// </summary>
        /// 
        /// <param name="src">ニュース記事</param>
        /// <param name="pos">通知の表示位置</param>
        /// <param name="callback">通知用コールバック関数</param>
        /// 
        /* -------------------------------------------------------------- */
        public static NoticeMessage CreateForHotNews(Article src, NoticeLocation pos, NoticeCallback callback)
        {
            var dest = new NoticeMessage(src.Title);
            dest.Title = Resources.TitleHotNews;
            // Built the same way as in CreateForNews, except for the "ranking" tag and the
            // hot-news title, priority and style.
            dest.Value = new Uri(src.Url).With("utm_content", "ranking");
            dest.InitialDelay = TimeSpan.FromSeconds(60);
            dest.DisplayTime = TimeSpan.FromSeconds(100);
            dest.Priority = NoticePriority.HotNews;
            dest.Location = pos;
            dest.Style = NoticeStyles.HotNews;
            dest.Callback = callback;
            return dest;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateForUpdate
        /// 
        /// <summary>
        /// 更新用メッセージを生成して返します。
        /// </summary>
        /// 
        /// <param name="name">製品名</param>
        /// <param name="url">表示先の URL</param>
        /// <param name="pos">通知の表示位置</param>
        /// <param name="callback">通知用コールバック関数</param>
        /// 
        /// <remarks>
        /// Value プロパティには Uri が格納されます。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static NoticeMessage CreateForUpdate(string name, string url, NoticeLocation pos, NoticeCallback callback)
        {
            // Resources.TextUpdate is used as a format string, and the product name fills its
            // placeholder.
            var dest = new NoticeMessage(string.Format(Resources.TextUpdate, name));
            dest.Title = Resources.TitleInfo;
            // The URL is used as given, with no utm_content tag; this is the Uri that the remarks
            // refer to.
            dest.Value = new Uri(url);
            dest.InitialDelay = TimeSpan.FromSeconds(60);
            // Update notices stay 90 seconds, shorter than the 100 used for news.
            dest.DisplayTime = TimeSpan.FromSeconds(90);
            dest.Priority = NoticePriority.Update;
            dest.Location = pos;
            dest.Style = NoticeStyles.Default;
            dest.Callback = callback;
            return dest;
        }
    }
}
