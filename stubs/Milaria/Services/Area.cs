// Stand-in for the maker's weather library (namespace Milaria.Services.Weather): the table of
// forecast areas, read from the data file Areas.txt built into this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Milaria.Services.Weather
{
    public class AreaInfo
    {
        public int Code { get; set; }

        public string Prefecture { get; set; }

        public string City { get; set; }

        /// <summary>The nowcast (rain) area of this forecast area.</summary>
        public AreaInfo Link { get; set; }
    }

    public class AreaCollection : List<AreaInfo>
    {
        public AreaInfo Find(int code) => this.FirstOrDefault(x => x.Code == code);

        public IEnumerable<AreaInfo> Filter(string prefecture) => this.Where(x => x.Prefecture == prefecture).ToList();
    }

    public static class Area
    {
        public static AreaInfo National { get; } = new AreaInfo { Code = 0, Prefecture = "全国", City = "全国" };

        public static AreaCollection ForecastAreas { get; } = Read();

        public static IEnumerable<string> Prefectures => ForecastAreas.Select(x => x.Prefecture).Distinct().ToList();

        private static AreaCollection Read()
        {
            var dest = new AreaCollection();
            using (var src = typeof(Area).Assembly.GetManifestResourceStream("Milaria.Services.Weather.Areas.txt"))
            using (var reader = new StreamReader(src))
            {
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    var cols = line.Split('\t');
                    if (line.StartsWith("#") || cols.Length < 4) continue;
                    var area = new AreaInfo { Code = int.Parse(cols[0]), Prefecture = cols[1], City = cols[2] };
                    area.Link = new AreaInfo { Code = int.Parse(cols[3]), Prefecture = cols[1], City = cols[2] };
                    dest.Add(area);
                }
            }
            return dest;
        }
    }
}
