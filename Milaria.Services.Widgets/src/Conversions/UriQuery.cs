using System;
using Milaria.Conversions;

namespace Milaria.Services.Widgets.Conversions
{
    /* ----------------------------------------------------------------- */
    /// <summary>
    /// UriQuery
    /// </summary>
    /// 
    /// <remarks>
    /// Uri に対して使用するクエリを拡張するクラスです。
    /// </remarks>
    ///
    /* ----------------------------------------------------------------- */
    public static class UriQuery
    {
        #region Uri extended methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// With
        /// </summary>
        /// 
        /// <remarks>
        /// 媒体選択情報を付加した Uri を取得します。
        /// </remarks>
        /// 
        /// <returns>媒体選択情報を付加した Uri</returns>
        /// 
        /// <param name="uri">Uri</param>
        /// <param name="medium">媒体名</param>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri With(this Uri uri, string medium) => uri.With(new UtmQuery
        {
            Source = "milaria",
            Medium = medium.ToLowerInvariant()
        });

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// With
        /// </summary>
        /// 
        /// <remarks>
        /// 媒体選択情報を付加した Uri を取得します。
        /// </remarks>
        /// 
        /// <returns>媒体選択情報を付加した Uri</returns>
        /// 
        /// <param name="uri">Uri</param>
        /// <param name="mode">表示モード</param>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri With(this Uri uri, ViewMode mode) => uri.With(mode.ToString());

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// With
        /// </summary>
        /// 
        /// <remarks>
        /// 各種情報を付加した Uri を取得します。
        /// </remarks>
        /// 
        /// <returns>各種情報を付加した Uri</returns>
        /// 
        /// <param name="uri">Uri</param>
        /// <param name="settings">設定情報</param>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri With(this Uri uri, SettingsFolder settings) =>
            uri.With(settings, settings.Value.ViewMode.ToString());

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// With
        /// </summary>
        /// 
        /// <remarks>
        /// 各種情報を付加した Uri を取得します。
        /// </remarks>
        /// 
        /// <returns>各種情報を付加した Uri</returns>
        /// 
        /// <param name="uri">Uri</param>
        /// <param name="settings">設定情報</param>
        /// <param name="medium">媒体名</param>
        ///
        /* ----------------------------------------------------------------- */
        public static Uri With(this Uri uri, SettingsFolder settings, string medium) => 
            uri.With(settings.Version).With(medium).With(DateTime.Now);

        #endregion
    }
}
