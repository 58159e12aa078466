namespace TORRADOR.ExpenseLogger.WebUI.Helpers.Entities
{
    /// <summary>
    /// Flot's options for a chart's axes.
    /// </summary>
    public class FlotChartOptions
    {
        /// <summary>
        /// The names are lower case so that the serialized JSON carries the exact option names Flot
        /// reads.
        /// </summary>
        public AxisOptions xaxis { get; set; }
        public AxisOptions yaxis { get; set; }

        public class AxisOptions
        {
            public string mode { get; set; }
            public string timeFormat { get; set; }
            public bool twelveHourClock { get; set; }
            public double? tickSize { get; set; }
            public double? min { get; set; }
        }
    }
}
