// Stand-in for the maker's weather library (namespace Milaria.Weather): the tables of forecast
// areas and nowcast areas, read from the data file Areas.txt built into this assembly.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Milaria.Weather
{
    public class AreaInfo
    {
        public int Code { get; set; }

        public string Prefecture { get; set; }

        public string City { get; set; }

        /// <summary>The nowcast area of a forecast area.</summary>
        public AreaInfo Link { get; set; }
    }

    public class AreaCollection : List<AreaInfo>
    {
        public AreaInfo Find(int code) => this.FirstOrDefault(x => x.Code == code);

        public IEnumerable<AreaInfo> Filter(string prefecture) => this.Where(x => x.Prefecture == prefecture).ToList();
    }

    public static class Area
    {
        static Area()
        {
            using (var src = typeof(Area).Assembly.GetManifestResourceStream("Milaria.Weather.Areas.txt"))
            using (var reader = new StreamReader(src))
            {
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    var cols = line.Split('\t');
                    if (line.StartsWith("#") || cols.Length < 4) continue;
                    var area = new AreaInfo { Code = int.Parse(cols[1]), Prefecture = cols[2], City = cols[3] };
                    if (cols[0] == "N") NowcastAreas.Add(area);
                    else ForecastAreas.Add(area);
                    if (cols.Length > 4) area.Link = new AreaInfo { Code = int.Parse(cols[4]) };
                }
            }
            foreach (var area in ForecastAreas.Where(x => x.Link != null)) area.Link = NowcastAreas.Find(area.Link.Code);
        }

        public static AreaCollection ForecastAreas { get; } = new AreaCollection();

        public static AreaCollection NowcastAreas { get; } = new AreaCollection();

        public static IEnumerable<string> Prefectures => ForecastAreas.Select(x => x.Prefecture).Distinct().ToList();
    }
}
