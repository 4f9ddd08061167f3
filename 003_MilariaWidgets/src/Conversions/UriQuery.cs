using System;
using Milaria.Conversions;
using Milaria.Enumerations;

namespace Milaria.Widgets.Conversions
{
    /* ----------------------------------------------------------------------
     * UriQuery
     *
     * Summary:
     * UriQuery の拡張メソッド群を定義するクラスです。
     *
     * ---------------------------------------------------------------------- */
    public static class UriQuery
    {
        #region Methods

        /* ------------------------------------------------------------------
         * With
         *
         * Summary:
         * UriQueryBuilder オブジェクトを作成します。
         *
         * Parameters:
         * uri  - UriQueryBuilder を作成する際に使用する URI
         * mode - 表示モード
         *
         * Returns:
         * 作成した UriQueryBuilder オブジェクト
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
         * UriQueryBuilder オブジェクトを作成します。
         *
         * Parameters:
         * uri      - UriQueryBuilder を作成する際に使用する URI
         * settings - 設定情報
         *
         * Returns:
         * 作成した UriQueryBuilder オブジェクト
         *
         * ------------------------------------------------------------------ */
        public static Uri With(this Uri uri, SettingsFolder settings) => uri
            .With(settings.Version)
            .With(settings.Value.ViewMode)
            .With(DateTime.Now);

        #endregion
    }
}
