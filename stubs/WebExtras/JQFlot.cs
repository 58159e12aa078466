// Stand-in for the WebExtras library's Flot classes (no registry here serves WebExtras): only the
// members the web app sets. Serialized to JSON they are Flot 0.8's series and options.
namespace WebExtras.JQFlot
{
    using WebExtras.JQFlot.Graphs;
    using WebExtras.JQFlot.SubOptions;

    public class FlotSeries
    {
        public string label { get; set; }
        public double[][] data { get; set; }
        public CurvedLineGraph curvedLines { get; set; }
        public int shadowSize { get; set; }
        public bool hoverable { get; set; }
    }

    public class FlotOptions
    {
        public AxisOptions xaxis { get; set; }
        public AxisOptions yaxis { get; set; }
        public SeriesOptions series { get; set; }
    }

    public class FlotChart
    {
        public FlotSeries[] chartSeries { get; set; }
        public FlotOptions chartOptions { get; set; }
    }
}

namespace WebExtras.JQFlot.Graphs
{
    public class CurvedLineGraph
    {
        public bool show { get; set; }
        public bool fill { get; set; }
    }
}

namespace WebExtras.JQFlot.SubOptions
{
    public class AxisOptions
    {
        public double? tickSize { get; set; }
        public double? min { get; set; }
    }

    /// <summary>
    /// Options for every series of a chart; Flot's defaults apply.
    /// </summary>
    public class SeriesOptions
    {
    }
}
