using System;
using System.Linq;
using Milaria.Enumerations;
using Milaria.Weather;
using Milaria.Conversions;

namespace Milaria.Widgets.Conversions
{
    /* ----------------------------------------------------------------------
     * Contents
     *
     * Summary:
     * ContentType の拡張メソッド群を定義するクラスです。
     *
     * ---------------------------------------------------------------------- */
    public static class Contents
    {
        #region Methods

        /* ------------------------------------------------------------------
         * GetContent
         *
         * Summary:
         * コンテンツに変換します。
         *
         * Parameters:
         * src - ソース
         *
         * Returns:
         * コンテンツに対応した ContentType
         *
         * ------------------------------------------------------------------ */
        public static ContentType GetContent(this ContentType src) =>
            src & ContentType.Contents;

        /* ------------------------------------------------------------------
         * GetOptions
         *
         * Summary:
         * オプション情報に変換します。
         *
         * Parameters:
         * src - ソース
         *
         * Returns:
         * オプション情報に対応した ContentType
         *
         * ------------------------------------------------------------------ */
        public static ContentType GetOptions(this ContentType src) =>
            src & ContentType.Options;

        /* ------------------------------------------------------------------
         * ApplyOptions
         *
         * Summary:
         * コンテンツにオプション情報を適用した値を取得します。
         *
         * Parameters:
         * src     - ソース
         * options - オプション
         *
         * Returns:
         * 適用結果を示す値
         *
         * ------------------------------------------------------------------ */
        public static ContentType ApplyOptions(this ContentType src, ContentType options) =>
            src.GetContent() | options.GetOptions();

        /* ------------------------------------------------------------------
         * IsContent
         *
         * Summary:
         * コンテンツが引数で指定した内容と一致しているかどうかを判別します。
         *
         * Parameters:
         * src     - ソース
         * content - 比較内容
         *
         * Returns:
         * 一致している場合は true を、それ以外の場合は false を返します。
         *
         * ------------------------------------------------------------------ */
        public static bool IsContent(this ContentType src, ContentType content) =>
            src.GetContent() == content;

        /* ------------------------------------------------------------------
         * IsValidContent
         *
         * Summary:
         * 有効なコンテンツかどうかを判別します。
         *
         * Parameters:
         * src - ソース
         *
         * Returns:
         * 有効なコンテンツの場合は true を、それ以外の場合は false を
         * 返します。
         *
         * ------------------------------------------------------------------ */
        public static bool IsValidContent(this ContentType src) =>
            Enum.GetValues(typeof(ContentType)).Cast<ContentType>().Any(c => c != ContentType.Contents && src.IsContent(c));

        /* ------------------------------------------------------------------
         * IsNewsCategory
         *
         * Summary:
         * ニュース項目に相当するかどうかを判別します。
         *
         * Parameters:
         * src - 列挙型
         *
         * Returns:
         * ニュースに関連している場合は true を、それ以外の場合は
         * false を返します。
         *
         * ------------------------------------------------------------------ */
        public static bool IsNewsCategory(this ContentType src) =>
            Milaria.Enumerations.Operations.HasFlag(src, ContentType.News);

        /* ------------------------------------------------------------------
         * IsSystemCategory
         *
         * Summary:
         * システム項目に相当するかどうかを判別します。
         *
         * Parameters:
         * src - 列挙型
         *
         * Returns:
         * システムに関連している場合は true を、それ以外の場合は
         * false を返します。
         *
         * ------------------------------------------------------------------ */
        public static bool IsSystemCategory(this ContentType src) =>
            Milaria.Enumerations.Operations.HasFlag(src, ContentType.System);

        /* ------------------------------------------------------------------
         * ToUri
         *
         * Summary:
         * コンテンツに対応した URI オブジェクトを取得します。
         *
         * Parameters:
         * query - 追加のクエリ文字列群
         *
         * Returns:
         * コンテンツに対応した URI オブジェクト
         *
         * ------------------------------------------------------------------ */
        public static Uri ToUri(this ContentType type, System.Collections.Generic.IDictionary<string, string> query = null) =>
            ContentUri.Get(type, query);

        /* ------------------------------------------------------------------
         * ToUri
         *
         * Summary:
         * コンテンツに対応した URI オブジェクトを取得します。
         *
         * Parameters:
         * key   - クエリ文字列名
         * value - クエリ文字列に指定する値
         *
         * Returns:
         * コンテンツに対応した URI オブジェクト
         *
         * ------------------------------------------------------------------ */
        public static Uri ToUri<T>(this ContentType type, string key, T value) =>
            ContentUri.Get(type, key, value);

        /* ------------------------------------------------------------------
         * ToUri
         *
         * Summary:
         * 地域に対応した天気の URI オブジェクトを取得します。
         *
         * Parameters:
         * query - 追加のクエリ文字列群
         *
         * Returns:
         * コンテンツに対応した URI オブジェクト
         *
         * ------------------------------------------------------------------ */
        public static Uri ToUri(this AreaInfo area, System.Collections.Generic.IDictionary<string, string> query = null)
        {
            // Without a usable area (null or a code of 0 or less), the generic weather URI with
            // the given query is returned.
            var uri = ContentUri.Get(ContentType.Weather, query);
            if (area == null || area.Code <= 0) return uri;

            // The leading slash makes this path replace the base URI's path instead of being
            // appended to it; the base URI's query is carried over.
            return new Uri(uri, "/app/weather2.html" + uri.Query).With("city", area.Code);
        }

        /* ------------------------------------------------------------------
         * ToUri
         *
         * Summary:
         * 地域に対応した天気の URI オブジェクトを取得します。
         *
         * Parameters:
         * key   - クエリ文字列名
         * value - クエリ文字列に指定する値
         *
         * Returns:
         * コンテンツに対応した URI オブジェクト
         *
         * ------------------------------------------------------------------ */
        public static Uri ToUri<T>(this AreaInfo area, string key, T value) =>
            area.ToUri(new System.Collections.Generic.Dictionary<string, string> { { key, value.ToString() } });

        #endregion
    }
}
