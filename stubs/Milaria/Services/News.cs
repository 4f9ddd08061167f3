// Stand-in for the maker's news library (namespace Milaria.Services.News): the latest articles,
// fetched as JSON ([{"title":..., "uri":...}]) from https://news.vendor.example/app/data/articles.json.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Milaria.Conversions;
using Milaria.Net.Http;

namespace Milaria.Services.News
{
    [DataContract]
    public class Article : IEquatable<Article>
    {
        [DataMember(Name = "title")] public string Title { get; set; }
        [DataMember(Name = "uri")] public Uri Uri { get; set; }

        public bool Equals(Article other) => other != null && Title == other.Title && Uri == other.Uri;
        public override bool Equals(object obj) => Equals(obj as Article);
        public override int GetHashCode() => (Title?.GetHashCode() ?? 0) ^ (Uri?.GetHashCode() ?? 0);
    }

    public class ArticleMonitor : ServiceMonitor<IEnumerable<Article>>
    {
        public ArticleMonitor() : base(new JsonContentConverter<IEnumerable<Article>>())
        {
            Interval = TimeSpan.FromMinutes(10);
            Uri = new Uri("https://news.vendor.example/app/data/articles.json");
        }

        protected override Uri GetRequestUri() => Version == null ? Uri : Uri.With(Version);
    }
}
