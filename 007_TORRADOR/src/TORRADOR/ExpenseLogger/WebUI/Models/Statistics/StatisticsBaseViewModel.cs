using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// Shared by the statistics view models: the selected year and the years available to choose
    /// from.
    /// </summary>
    public class StatisticsBaseViewModel
    {
        /// <summary>
        /// Year for which the statistics should be shown
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// What are the years user has entered an expense
        /// </summary>
        public IEnumerable<int> AvailableYears { get; set; }
    }
}
