using System;

namespace TORRADOR.ExpenseLogger.WebUI.Helpers
{
    public static class FlotChartHelper
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// A date as a Flot time axis takes it: milliseconds since 1970, the local date and time
        /// read as UTC, so the chart shows the local date.
        /// </summary>
        public static double ToLocalJSDate(DateTime date)
        {
            return (date - Epoch).TotalMilliseconds;
        }
    }
}
