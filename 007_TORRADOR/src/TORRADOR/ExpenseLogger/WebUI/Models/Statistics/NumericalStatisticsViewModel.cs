using System.Collections.Generic;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// Per-category monthly rows, plus a column of monthly totals.
    /// </summary>
    public class NumericalStatisticsViewModel : StatisticsBaseViewModel
    {
        /// <summary>
        /// Total values by monthly and category
        /// </summary>
        public IEnumerable<CategoryMonthlyTotalViewModel> CategoryTotals{get;set;}
        
        /// <summary>
        /// Monthly totals
        /// </summary>
        public List<double> MonthlyTotals { get; set; }
    }
}
