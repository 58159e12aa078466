namespace TORRADOR.ExpenseLogger.WebUI.Helpers.Entities
{
    /// <summary>
    /// One Flot series; serialized to JSON it is the series object Flot draws.
    /// </summary>
    public class FlotChartSeries
    {
        public string label { get; set; }
        /// <summary>
        /// One inner array per point, as [x, y]; for example { 1, 20.5 } is x = 1, y = 20.5.
        /// </summary>
        public double[][] data { get; set; }
        public PointOptions points { get; set; }
        /// <summary>
        /// Options read by the curvedLines plugin, not by Flot itself.
        /// </summary>
        public CurvedLineOptions curvedLines { get; set; }
        public bool clickable { get; set; }
        public bool hoverable { get; set; }
        public int shadowSize { get; set; }

        public class PointOptions
        {
            public PointOptions(string fillColor)
            {
                this.fillColor = fillColor;
            }

            public bool show { get; set; }
            public int radius { get; set; }
            /// <summary>
            /// Set only through the constructor.
            /// </summary>
            public string fillColor { get; private set; }
        }

        public class CurvedLineOptions
        {
            public bool show { get; set; }
            public bool fill { get; set; }
        }
    }
}
