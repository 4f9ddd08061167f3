// Stand-in for the maker's weather library (namespace Milaria.Services.Weather): the nowcast
// (rain in the next hour) of an area, fetched from
// https://www.vendor.example/weather/nowcast/<area code>.json, and the reminder that decides
// when a nowcast is worth a notice.
using System;
using System.Runtime.Serialization;
using Milaria.Conversions;
using Milaria.Net.Http;

namespace Milaria.Services.Weather
{
    [DataContract]
    public class Nowcast
    {
        /// <summary>The page that shows the nowcast.</summary>
        [DataMember(Name = "uri")] public Uri Uri { get; set; }
        [DataMember(Name = "width")] public int Width { get; set; } = 300;
        [DataMember(Name = "height")] public int Height { get; set; } = 250;
        /// <summary>Whether rain is forecast within the hour.</summary>
        [DataMember(Name = "rain")] public bool Rain { get; set; }
    }

    public class NowcastMonitor : ServiceMonitor<Nowcast>
    {
        public NowcastMonitor() : base(new JsonContentConverter<Nowcast>()) => Interval = TimeSpan.FromMinutes(10);

        /// <summary>The nowcast area; nothing is fetched while it is null.</summary>
        public AreaInfo Area { get; set; }

        public string Skin { get; set; }

        /// <summary>When true, the page address changes with each fetch so no cache answers it.</summary>
        public bool UseDynamicUri { get; set; }

        protected override Uri GetRequestUri()
        {
            if (Area == null) return null;
            var dest = new Uri($"https://www.vendor.example/weather/nowcast/{Area.Code}.json").With("skin", Skin ?? "default");
            return UseDynamicUri ? dest.With(DateTime.Now) : dest;
        }
    }

    /// <summary>Calls its subscribers when a nowcast turns to rain, once for each spell of rain.</summary>
    public class NowcastReminder
    {
        public bool Enabled { get; set; }

        public Nowcast Value
        {
            get => _value;
            set
            {
                var raised = _value?.Rain ?? false;
                _value = value;
                if (Enabled && value != null && value.Rain && !raised) _event.Publish();
            }
        }

        public IDisposable Subscribe(Action callback) => _event.Subscribe(callback);

        private Nowcast _value;
        private readonly RelayEvent _event = new RelayEvent();
    }
}
