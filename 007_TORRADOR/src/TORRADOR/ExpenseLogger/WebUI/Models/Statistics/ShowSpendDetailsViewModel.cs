using System;
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// Holds the spend list for one date and the days of that month the calendar marks.
    /// </summary>
    public class ShowSpendDetailsViewModel
    {
        public DateTime SpendDate { get; set; }

        public SpendListViewModel DailySpendList { get; set; }

        /// <summary>
        /// The days of the selected month that have expenses
        /// </summary>
        public IEnumerable<int> DayHasExpenses { get; set; }
    }
}
