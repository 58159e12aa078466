using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// Average statistical information (Daily, Monthly, Monthly Top Categories contributors)
    /// </summary>
    public class AverageStatisticsViewModel
    {
        /// <summary>
        /// Average daily expense
        /// </summary>
        public double AvgDaily
        {
            // Both averages are doubles, so totals and averages are not rounded here.
            get;
            set;
        }

        /// <summary>
        /// Average monthly expense
        /// </summary>
        public double AvgMonthly
        {
            get;
            set;
        }

        /// <summary>
        /// Key: category description, Value: average monthly overall for selected year (<see cref="StatisticsBaseViewModel.Year"/>)
        /// </summary>
        public IDictionary<string, double> AvgMonthlyTopCategories
        {
            // Keys are category descriptions, and values are the average monthly spend for the
            // selected Year.
            get;
            set;
        }
    }
}
