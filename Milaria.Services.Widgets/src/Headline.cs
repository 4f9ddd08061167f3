using System.Runtime.Serialization;
using Milaria.Services.Widgets.Conversions;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Headline
    ///
    /// <summary>
    /// 見出し一覧を表すクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class Headline
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Top
        /// 
        /// <summary>
        /// top カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "top")]
        public string Top { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Society
        ///
        /// <summary>
        /// society カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "society")]
        public string Society { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Politics
        ///
        /// <summary>
        /// politics カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "politics")]
        public string Politics { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Economy
        ///
        /// <summary>
        /// economy カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "economy")]
        public string Economy { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// World
        ///
        /// <summary>
        /// world カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "world")]
        public string World { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Sports
        ///
        /// <summary>
        /// sports カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "sports")]
        public string Sports { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        ///
        /// <summary>
        /// weather カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "weather")]
        public string Weather { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Fortune
        ///
        /// <summary>
        /// fortune カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "fortune")]
        public string Fortune { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Fx
        ///
        /// <summary>
        /// fx カテゴリの HTML ファイル名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "fx")]
        public string Fx { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Default
        /// 
        /// <summary>
        /// 規定値を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static Headline Default { get; } = new Headline
        {
            Top      = ContentUri.GetHomeUri(ContentType.Contents1).ToString(),
            Society  = ContentUri.GetHomeUri(ContentType.Contents2).ToString(),
            Politics = ContentUri.GetHomeUri(ContentType.Contents3).ToString(),
            Economy  = ContentUri.GetHomeUri(ContentType.Contents4).ToString(),
            World    = ContentUri.GetHomeUri(ContentType.Contents5).ToString(),
            Sports   = ContentUri.GetHomeUri(ContentType.Sports).ToString(),
            Weather  = ContentUri.GetHomeUri(ContentType.Weather).ToString(),
            Fortune  = ContentUri.GetHomeUri(ContentType.Fortune).ToString(),
            Fx       = ContentUri.GetHomeUri(ContentType.Rss).ToString()
        };

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        /// 
        /// <summary>
        /// コンテンツ種類に対応する URI を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Get(ContentType type)
        {
            // The value is passed through GetContent before matching, so a type that maps onto one
            // of the nine categories below resolves to that category's address.
            switch (type.GetContent())
            {
                // Each case returns the stored string as it is; if the feed left a category out,
                // that property stays null unless it was set elsewhere.
                case ContentType.Contents1: return Top;
                // The order of these cases has no effect; each category maps to exactly one
                // property, matching the names in the data contract.
                case ContentType.Contents2: return Society;
                // Politics, Economy and World follow the same rule: a category missing from the
                // feed returns null.
                case ContentType.Contents3: return Politics;
                case ContentType.Contents4: return Economy;
                // World is returned unchanged, with no fallback to Default.
                case ContentType.Contents5: return World;
                case ContentType.Sports:   return Sports;
                // Weather, Fortune and Rss (fx) are handled the same way as the other categories.
                case ContentType.Weather:  return Weather;
                case ContentType.Fortune:  return Fortune;
                // Rss (fx) is the last category recognised here; a category added to ContentType needs
                // its own property and case, or Get returns null for it.
                case ContentType.Rss:      return Fx;
            }
            // Reached when the mapped type is none of the nine categories; callers must expect
            // null and may fall back to Default.
            return null;
        }
    }
}
