using System;
using System.Collections.Generic;
using System.Linq;
using Milaria.Conversions;
using Milaria.Net35;

namespace Milaria.Services.Widgets.Conversions
{
    /* --------------------------------------------------------------------- */
    /// <summary>
    /// Contents
    /// </summary>
    /// 
    /// <remarks>
    /// ContentType に対する拡張クラスです。
    /// </remarks>
    ///
    /* --------------------------------------------------------------------- */
    public static class Contents
    {
        #region Public methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// GetContent
        /// </summary>
        /// 
        /// <remarks>
        /// 表示内容の情報のみを取り出します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public static ContentType GetContent(this ContentType src) => src & ContentType.Contents;

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// GetOptions
        /// </summary>
        /// 
        /// <remarks>
        /// 表示オプションの情報のみを取り出します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public static ContentType GetOptions(this ContentType src) => src & ContentType.Options;

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ApplyOptions
        /// </summary>
        /// 
        /// <remarks>
        /// 表示内容をそのままに、表示オプションを options で上書きします。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public static ContentType ApplyOptions(this ContentType src, ContentType options) =>
            GetContent(src) | GetOptions(options);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// HasContent
        /// </summary>
        /// 
        /// <remarks>
        /// 自身の表示内容が引数で指定した値と一致するかどうかを
        /// 判別します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public static bool HasContent(this ContentType src, ContentType content) =>
            GetContent(src) == content;

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// IsContent
        /// </summary>
        /// 
        /// <remarks>
        /// 内容を示す情報を含んでいるかどうかを判別します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public static bool IsContent(this ContentType src) => Enum
            .GetValues(typeof(ContentType))
            .Cast<ContentType>()
            .Any(c =>
            {
                // None and Contents are skipped. None would match an empty content part, and
                // Contents is a mask rather than a real content.
                switch (c)
                {
                    case ContentType.None:
                    case ContentType.Contents:
                        return false;
                    default:
                        // The check is an exact match on the content bits, so a value counts only
                        // if its low 16 bits equal a defined member. For example, Contents1 | Ranking
                        // keeps 4097 and matches Contents1.
                        return src.HasContent(c);
                }
            });

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// IsNewsCategory
        /// </summary>
        /// 
        /// <remarks>
        /// ニュースカテゴリかどうかを表す ContentType のビットを含んでいるかを
        /// 判断します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static bool IsNewsCategory(this ContentType src) => src.HasFlag(ContentType.News);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// IsSystemCategory
        /// </summary>
        /// 
        /// <remarks>
        /// システムカテゴリかどうかを表す ContentType のビットを含んでいるかを
        /// 判断します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static bool IsSystemCategory(this ContentType src) => src.HasFlag(ContentType.System);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ToUri
        /// </summary>
        /// 
        /// <remarks>
        /// ContentUri.Get() の静的メソッドにインスタンスの実装を委譲する
        /// コンビニエンスメソッドです。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri ToUri(this ContentType type, IDictionary<string, string> query = null) =>
            ContentUri.Get(type, query);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ToUri
        /// </summary>
        /// 
        /// <remarks>
        /// ContentUri.Get() の静的メソッドにインスタンスの実装を委譲する
        /// コンビニエンスメソッドです。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri ToUri<T>(this ContentType type, string key, T value) =>
            ContentUri.Get(type, key, value);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ToUri
        /// </summary>
        /// 
        /// <remarks>
        /// ContentUri.Get() の静的メソッドにインスタンスの実装を委譲する
        /// コンビニエンスメソッドです。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri ToUri(this Weather.AreaInfo area, IDictionary<string, string> query = null)
        {
            // With no area, or an area code of zero or below, the plain weather address is
            // returned unchanged.
            var uri = ContentUri.Get(ContentType.Weather, query);
            if (area == null || area.Code <= 0) return uri;

            // The path is resolved against the weather base address, replacing its path but
            // keeping its query, and the area code is added as "city".
            return new Uri(uri, "/app/weather2.html" + uri.Query).With("city", area.Code);
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ToUri
        /// </summary>
        /// 
        /// <remarks>
        /// ContentUri.Get() の静的メソッドにインスタンスの実装を委譲する
        /// コンビニエンスメソッドです。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static Uri ToUri<T>(this Weather.AreaInfo area, string key, T value) =>
            area.ToUri(new Dictionary<string, string> { { key, value.ToString() } });

        #endregion
    }
}
