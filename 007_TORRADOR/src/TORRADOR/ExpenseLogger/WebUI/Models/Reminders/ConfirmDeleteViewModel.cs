using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reminders
{
    /// <summary>
    /// Holds the reminder being deleted and the display mode of the page that asked for it.
    /// </summary>
    public class ConfirmDeleteViewModel
    {
        /// <summary>
        /// Reminder being deleted
        /// </summary>
        public Reminder Reminder { get; set; }

        /// <summary>
        /// Report on which page and by which means this action is being taking place
        /// </summary>
        public int DisplayMode { get; set; }
    }
}
