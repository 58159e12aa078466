using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses
{
    /// <summary>
    /// Holds the recurring expense shown on the delete confirmation view.
    /// </summary>
    public class ConfirmDeleteViewModel
    {
        /// <summary>
        /// Recurring expense being deleted
        /// </summary>
        public RecurringExpense RecurringExpense { get; set; }
    }
}
