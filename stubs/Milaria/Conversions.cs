// Stand-in for the maker's conversion helpers (namespaces Milaria.Conversions, Milaria.Net35):
// query strings added to an address, and Task.Run for old frameworks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Milaria.Conversions
{
    /// <summary>The utm_* values of an address.</summary>
    public class UtmQuery
    {
        public string Source { get; set; }
        public string Medium { get; set; }
    }

    public static class UriExtension
    {
        public static Uri With(this Uri src, IDictionary<string, string> query)
        {
            if (src == null || query == null || query.Count == 0) return src;
            var builder = new UriBuilder(src);
            var pairs = query.Select(x => $"{Uri.EscapeDataString(x.Key)}={Uri.EscapeDataString(x.Value ?? string.Empty)}");
            var head = builder.Query.TrimStart('?');
            builder.Query = string.Join("&", (head.Length > 0 ? new[] { head } : new string[0]).Concat(pairs));
            return builder.Uri;
        }

        public static Uri With<T>(this Uri src, string key, T value) =>
            src.With(new Dictionary<string, string> { { key, value?.ToString() } });

        public static Uri With(this Uri src, SoftwareVersion version) => src.With("appver", version.ToString(false));

        /// <summary>Adds the time, so that no cache between here and the server answers.</summary>
        public static Uri With(this Uri src, DateTime time) => src.With("ts", time.ToString("yyyyMMddHHmmss"));

        public static Uri With(this Uri src, UtmQuery query)
        {
            var dest = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(query.Source)) dest.Add("utm_source", query.Source);
            if (!string.IsNullOrEmpty(query.Medium)) dest.Add("utm_medium", query.Medium);
            return src.With(dest);
        }
    }
}

namespace Milaria.Net35
{
    public static class TaskEx
    {
        public static Task Run(Action action) => Task.Run(action);
    }
}
