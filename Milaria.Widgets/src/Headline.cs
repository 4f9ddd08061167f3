/*
 * Holds one string per content category, read from the headline JSON feed, and polls that feed on
 * a schedule. HeadlineMonitor passes a JsonContentConverter<Headline> to the base Monitor. It
 * points the monitor at the headline JSON URI with a ten-minute interval and adds the app version
 * to each request. Headline.Get reduces a content type to its base content and returns the
 * matching property. Default fills every category with that category's home page URI from
 * ContentUri.GetHomeUri, so the six news categories all share the same value in it.
 */
using System.Runtime.Serialization;
using System;
using Milaria.Conversions;
using Milaria.Net.Http;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------- */
    ///
    /// Headline
    /// 
    /// <summary>
    /// 見出し情報を保持するためのクラスです。
    /// </summary>
    /// 
    /* ----------------------------------------------------------------- */
    [DataContract]
    public class Headline
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Top
        /// 
        /// <summary>
        /// トップページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "top")]
        public string Top { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Society
        /// 
        /// <summary>
        /// 社会ニュースページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "society")]
        public string Society { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Politics
        /// 
        /// <summary>
        /// 政治・経済ニュースページのアクセス先 URL を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "politics")]
        public string Politics { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Economy
        /// 
        /// <summary>
        /// 経済ニュースページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "economy")]
        public string Economy { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// World
        /// 
        /// <summary>
        /// 国際ニュースページのアクセス先 URL を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "world")]
        public string World { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Sports
        /// 
        /// <summary>
        /// スポーツニュースページのアクセス先 URL を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "sports")]
        public string Sports { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        /// 
        /// <summary>
        /// 天気予報ページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "weather")]
        public string Weather { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Fortune
        /// 
        /// <summary>
        /// 占いページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "fortune")]
        public string Fortune { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Fx
        /// 
        /// <summary>
        /// 為替情報ページのアクセス先 URL を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "fx")]
        public string Fx { get; set; } = null;

        /* ----------------------------------------------------------------- */
        ///
        /// Default
        ///
        /// <summary>
        /// 通信に失敗した際のデフォルトの値を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static Headline Default { get; } = new Headline()
        {
            Top      = ContentUri.GetHomeUri(ContentType.Top).ToString(),
            Society  = ContentUri.GetHomeUri(ContentType.Society).ToString(),
            Politics = ContentUri.GetHomeUri(ContentType.Politics).ToString(),
            Economy  = ContentUri.GetHomeUri(ContentType.Economy).ToString(),
            World    = ContentUri.GetHomeUri(ContentType.World).ToString(),
            Sports   = ContentUri.GetHomeUri(ContentType.Sports).ToString(),
            Weather  = ContentUri.GetHomeUri(ContentType.Weather).ToString(),
            Fortune  = ContentUri.GetHomeUri(ContentType.Fortune).ToString(),
            Fx       = ContentUri.GetHomeUri(ContentType.Fx).ToString()
        };

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        ///
        /// <summary>
        /// コンテンツ種別に対応する見出し情報を取得します。
        /// </summary>
        ///
        /// <param name="type">コンテンツ種別</param>
        /// 
        /// <returns>見出し情報を含む文字列</returns>
        ///
        /* ----------------------------------------------------------------- */
        public string Get(ContentType type)
        {
            // Matching uses the value Contents.GetContent returns, not the raw type, so the
            // caller's type is reduced to its base content before the lookup.
            switch (Widgets.Conversions.Contents.GetContent(type))
            {
                // A category that the feed left out keeps the null it started with; only Default
                // has every entry filled.
                case ContentType.Top:      return Top;
                case ContentType.Society:  return Society;
                case ContentType.Politics: return Politics;
                case ContentType.Economy:  return Economy;
                case ContentType.World:    return World;
                case ContentType.Sports:   return Sports;
                case ContentType.Weather:  return Weather;
                case ContentType.Fortune:  return Fortune;
                case ContentType.Fx:       return Fx;
                default:                   break;
            }
            // Types with no headline slot, such as Clock, Help, Logo or Uploader, give null.
            return null;
        }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// HeadlineMonitor
    ///
    /// <summary>
    /// 見出し情報を監視するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class HeadlineMonitor : Milaria.Net.Http.Monitor<Headline>
    {
        /* ----------------------------------------------------------------- */
        /// 
        /// HeadlineMonitor
        /// 
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public HeadlineMonitor() :
            base(new JsonContentConverter<Headline>())
        {
            // Uri and Interval belong to the base Monitor. They are assigned here after the base
            // constructor has received the JSON converter, and polling then repeats every ten
            // minutes.
            Uri      = ContentUri.GetNewsHeadlineUri();
            Interval = TimeSpan.FromMinutes(10);
        }

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// GetRequestUri
        ///
        /// <summary>
        /// リクエストに使用する URI を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override Uri GetRequestUri()
        {
            // The request URI is rebuilt on every poll. An appver query set to
            // Version.ToString(false) is added first, then the result is passed to UriQuery.With
            // together with DateTime.Now, so the time is read afresh for each request.
            return UriQuery.With(UriQuery.With(Uri, "appver", Version.ToString(false)), DateTime.Now);
        }

        #endregion
    }
}
