using TORRADOR.ExpenseLogger.DomainModel.Entities;
using System;
using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses
{
    /// <summary>
    /// View model for the recurring expense info page (home)
    /// </summary>
    public class HomeViewModel
    {
        /// <summary>
        /// IDictionary&lt;DayOfWeek, <see cref="IEnumerable"/>&lt;RecurringExpense&gt;&gt;
        /// </summary>
        public Dictionary<DayOfWeek, IEnumerable<RecurringExpense>> WeekDayLevel
        {
            // Each weekday key maps to the recurring expenses listed for that day.
            get;
            set;
        }

        /// <summary>
        /// IDictionary&lt;MonthNumber, IEnumerable&lt;RecurringExpense&gt;&gt;
        /// </summary>
        public Dictionary<int, IEnumerable<RecurringExpense>> MonthLevel { get; set; }

        /// <summary>
        /// IDictionary&lt;YearNumber, IEnumerable&lt;RecurringExpense&gt;&gt;
        /// </summary>
        public Dictionary<string, IEnumerable<RecurringExpense>> YearLevel { get; set; }
    }
}
