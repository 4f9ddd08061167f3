using System;
using Milaria.Conversions;
using Milaria.Enumerations;

namespace Milaria.Widgets.Conversions
{
    /* ----------------------------------------------------------------------
     * UriQuery
     *
     * Summary:
     * Uri の拡張メソッド群を定義するクラスです。
     *
     * ---------------------------------------------------------------------- */
    public static class UriQuery
    {
        #region Methods

        /* ------------------------------------------------------------------
         * With
         *
         * Summary:
         * 表示モードを表すクエリを付加した URI を取得します。
         *
         * Parameters:
         * uri  - クエリを付加する URI
         * mode - 表示モード
         *
         * Returns:
         * クエリを付加した URI
         *
         * ------------------------------------------------------------------ */
        public static Uri With(this Uri uri, ViewMode mode) => uri.With(new UtmQuery
        {
            Source = "milaria",
            Medium = "newsapp",
            Term   = mode.ToString().ToLower(),
        });

        /* ------------------------------------------------------------------
         * With
         *
         * Summary:
         * 設定情報に基づくクエリを付加した URI を取得します。
         *
         * Parameters:
         * uri      - クエリを付加する URI
         * settings - 設定情報
         *
         * Returns:
         * クエリを付加した URI
         *
         * ------------------------------------------------------------------ */
        public static Uri With(this Uri uri, SettingsFolder settings) => uri
            .With(settings.Version)
            .With(settings.Value.ViewMode)
            .With(DateTime.Now);

        #endregion
    }
}
