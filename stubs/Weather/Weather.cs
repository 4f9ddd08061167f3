// Stand-in for the maker's weather library (namespace Milaria.Weather): the forecast, nowcast,
// announcement, promotion and update-message feeds of https://xml.forecast-feed.example/, each
// fetched as JSON by a monitor (ServiceMonitor of stubs/Milaria) that sends the area, skin, partner and version.
// The promotion monitor also downloads the background image of each skin into its folder, named
// by the skin's hash.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Milaria.Conversions;
using Milaria.Net.Http;

namespace Milaria.Weather
{
    #region Feeds

    [DataContract]
    public class Forecast
    {
        [DataMember(Name = "items")] public List<ForecastItem> Items { get; set; }
    }

    [DataContract]
    public class ForecastItem
    {
        /// <summary>The time span the item covers, as the feed writes it.</summary>
        [DataMember(Name = "begin")] public string Begin { get; set; }
        [DataMember(Name = "end")] public string End { get; set; }
        [DataMember(Name = "weather")] public string Weather { get; set; }
        [DataMember(Name = "image")] public string Image { get; set; }
        /// <summary>The wind direction in degrees, 0 for wind from the north.</summary>
        [DataMember(Name = "wind")] public int Wind { get; set; }
    }

    [DataContract]
    public class Nowcast
    {
        [DataMember(Name = "code")] public int AreaCode { get; set; }
        /// <summary>Rain in mm within the hour.</summary>
        [DataMember(Name = "rain")] public double Rain { get; set; }
        /// <summary>The page that shows the nowcast.</summary>
        [DataMember(Name = "url")] public string Url { get; set; }
        [DataMember(Name = "image")] public string Image { get; set; }
    }

    [DataContract]
    public class Announcement
    {
        public DateTime Time => DateTime.Parse(TimeText, CultureInfo.InvariantCulture);
        [DataMember(Name = "time")] private string TimeText { get; set; }
        [DataMember(Name = "title")] public string Title { get; set; }
        [DataMember(Name = "description")] public string Description { get; set; }
        [DataMember(Name = "url")] public Uri OpenUrl { get; set; }
    }

    [DataContract]
    public class Promotion
    {
        [DataMember(Name = "skins")] public List<PromotionSkin> Skins { get; set; }
        [DataMember(Name = "articles")] public List<PromotionArticle> Articles { get; set; }
    }

    [DataContract]
    public class PromotionSkin
    {
        [DataMember(Name = "name")] public string Name { get; set; }
        [DataMember(Name = "hash")] public string Hash { get; set; }
        /// <summary>The background image of the skin.</summary>
        [DataMember(Name = "image")] public Uri Image { get; set; }
    }

    [DataContract]
    public class PromotionArticle
    {
        [DataMember(Name = "title")] public string Title { get; set; }
        [DataMember(Name = "image")] public string Image { get; set; }
    }

    /// <summary>The update message of stubs/Milaria ({"notify":..., "text":..., "uri":...}).</summary>
    [DataContract]
    public class UpdateMessage : Milaria.Services.Updates.UpdateMessage { }

    #endregion

    #region Monitors

    public abstract class MonitorBase<T> : ServiceMonitor<T> where T : class
    {
        protected MonitorBase() : base(new JsonContentConverter<T>()) { }

        public AreaInfo Area { get; set; }

        public string Skin { get; set; }

        public string Partner { get; set; }

        public void Subscribe(Action<T> callback) => Subscribe((u, x) => callback(x));

        /// <summary>The path under the feed's root; nothing is fetched while it is null.</summary>
        protected abstract string Path { get; }

        protected override Uri GetRequestUri() => Path == null ? null : new Uri(Root, Path).With(new Dictionary<string, string>
        {
            { "area", Area?.Code.ToString() }, { "skin", Skin }, { "pc", Partner }, { "ver", Version?.ToString(false) },
        });

        private static readonly Uri Root = new Uri("https://xml.forecast-feed.example/");
    }

    public class ForecastMonitor : MonitorBase<Forecast>
    {
        protected override string Path => Area == null ? null : $"forecast/{Area.Code}.json";
    }

    public class NowcastMonitor : MonitorBase<Nowcast>
    {
        protected override string Path => Area == null ? null : $"nowcast/{Area.Code}.json";
    }

    public class AnnouncementMonitor : MonitorBase<Announcement>
    {
        protected override string Path => "announcement.json";
    }

    public class PromotionMonitor : MonitorBase<Promotion>
    {
        public PromotionMonitor(string directory) { Directory = directory; }

        public string Directory { get; }

        protected override string Path => "promotion.json";

        protected override async Task<Promotion> GetAsync(Uri uri)
        {
            var dest = await base.GetAsync(uri).ConfigureAwait(false);
            foreach (var skin in dest?.Skins ?? new List<PromotionSkin>())
            {
                var file = System.IO.Path.Combine(Directory, skin.Hash.ToLower());
                if (File.Exists(file) || skin.Image == null) continue;
                System.IO.Directory.CreateDirectory(Directory);
                using (var http = HttpClientFactory.Create(Timeout))
                {
                    var data = await http.GetByteArrayAsync(skin.Image).ConfigureAwait(false);
                    File.WriteAllBytes(file, data);
                }
            }
            return dest;
        }
    }

    public class UpdateMessageMonitor : MonitorBase<UpdateMessage>
    {
        public UpdateMessageMonitor(SoftwareVersion version) { Version = version; }

        /// <summary>The number of checks so far, sent with each check.</summary>
        public int Count { get; set; }

        protected override string Path => "update.json";

        protected override Uri GetRequestUri() => base.GetRequestUri().With("count", ++Count);
    }

    #endregion
}
