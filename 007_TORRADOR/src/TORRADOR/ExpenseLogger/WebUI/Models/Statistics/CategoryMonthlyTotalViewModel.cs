/*
 * Pairs one category's description with a sequence of monthly amounts for the numerical statistics
 * view.
 */
using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    public class CategoryMonthlyTotalViewModel
    {
        public string CategoryDescription
        {
            get;
            set;
        }

        public IEnumerable<double> Amounts
        {
            get;
            set;
        }
    }
}
