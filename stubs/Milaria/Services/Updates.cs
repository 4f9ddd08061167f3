// Stand-in for the maker's update library (namespace Milaria.Services.Updates): the update
// message ({"notify":..., "text":..., "uri":...}) of https://www.vendor.example/lab/news/update.php.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Milaria.Conversions;
using Milaria.Net.Http;

namespace Milaria.Services.Updates
{
    [DataContract]
    public class UpdateMessage
    {
        /// <summary>Whether the message should be shown to the user.</summary>
        [DataMember(Name = "notify")] public bool Notify { get; set; }
        [DataMember(Name = "text")] public string Text { get; set; }
        [DataMember(Name = "uri")] public Uri Uri { get; set; }
    }

    public static class UpdateOperator
    {
        /// <summary>The query that reports a new installation.</summary>
        public static IDictionary<string, string> GetInstallQuery(SoftwareVersion version) =>
            new Dictionary<string, string> { { "flag", "install" }, { "ver", version.ToString(false) } };

        public static async Task<UpdateMessage> GetUpdateMessageAsync(HttpClient http, Uri uri,
            SoftwareVersion version, IDictionary<string, string> query)
        {
            var dest = uri.With(version).With(query);
            using (var response = await http.GetAsync(dest).ConfigureAwait(false))
            using (var stream = await response.EnsureSuccessStatusCode().Content.ReadAsStreamAsync().ConfigureAwait(false))
            {
                return new JsonContentConverter<UpdateMessage>().Convert(stream);
            }
        }
    }

    public class UpdateMessageMonitor : ServiceMonitor<UpdateMessage>
    {
        public UpdateMessageMonitor(string name, SoftwareVersion version) : base(new JsonContentConverter<UpdateMessage>())
        {
            Name = name;
            Version = version;
            Interval = TimeSpan.FromDays(1);
            Uri = new Uri("https://www.vendor.example/lab/news/update.php");
        }

        public string Name { get; }

        protected override Uri GetRequestUri() => Uri.With(Version).With("name", Name);
    }
}
