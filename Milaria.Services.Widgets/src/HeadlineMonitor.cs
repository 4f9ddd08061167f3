/*
 * Specializes ServiceMonitor for Headline. The base constructor receives a JSON converter for
 * Headline, and the constructor body sets a ten-minute Interval and the news headline URI.
 * GetRequestUri is overridden so that each request URI is built from Uri with an appver value
 * taken from Version and a value from DateTime.Now added.
 */
using System;
using Milaria.Log;
using Milaria.Net.Http;
using Milaria.Conversions;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// HeadlineMonitor
    /// 
    /// <summary>
    /// Headline をモニタリングし続けるコントローラです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class HeadlineMonitor : ServiceMonitor<Headline>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// HeadlineMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public HeadlineMonitor() : base(new JsonContentConverter<Headline>())
        {
            // Interval and Uri are assigned after the base constructor has received the converter.
            // GetRequestUri starts from Uri, so Uri must hold a value before the base class asks
            // for a request URI.
            Interval = TimeSpan.FromMinutes(10);
            Uri      = ContentUri.GetNewsHeadlineUri();
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// GetRequestUri
        /// 
        /// <summary>
        /// 要求する URI を取得します。
        /// </summary>
        /// 
        /// <remarks>
        /// URI にプロダクトのビルド番号を付加します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        protected override Uri GetRequestUri()
            => Uri
                .With("appver", Version.ToString(false))
                .With(DateTime.Now);

        #endregion
    }
}
