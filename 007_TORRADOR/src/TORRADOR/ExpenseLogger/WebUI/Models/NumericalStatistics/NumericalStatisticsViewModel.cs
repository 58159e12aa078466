/*
 * Plain data holder for a numerical statistics view: a chosen year, the years offered,
 * per-category totals and a list of monthly totals, all set by whoever builds it.
 */
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;
using TORRADOR.ExpenseLogger.WebUI.Models.Statistics;

namespace TORRADOR.ExpenseLogger.WebUI.Models.NumericalStatistics
{
    public class NumericalStatisticsViewModel
    {
        public int Year { get; set; }
        public List<int> AvailableYears { get; set; }

        public IEnumerable<CategoryMonthlyTotalViewModel> CategoryTotals { get; set; }
        public List<double> MonthlyTotals { get; set; }
    }
}
