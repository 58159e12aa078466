using System;
using System.Collections.Specialized;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reminders
{
    /// <summary>
    /// View model for the reminder detail page
    /// </summary>
    [Ticket(
        ID = TicketId.AddingReminderService, 
        Summary = "Add reminder service")]
    public class ReminderViewModel
    {
        /// <summary>
        /// A quick constructor to set defaults to model
        /// </summary>
        public ReminderViewModel()
        {
            // Only the date gets a default, and it is now; the description starts unset, so
            // Validate flags it.
            Reminder = new Reminder {Date = DateTime.Now};
        }
        /// <summary>
        /// Reminder being viewed / edited. This is the model that the Add and Edit views will use to populate the respective views
        /// </summary>
        public Reminder Reminder { get; set; }

        /// <summary>
        /// Used to store the model to search result and also to determine if this is an add or an edit request
        /// </summary>
        public string SearchModelId { get; set; }

        /// <summary>
        /// Validate basic model rules such as mandatory and numeric rules
        /// </summary>
        /// <returns>Validation errors (if any)</returns>
        public NameValueCollection Validate(string prefix = "")
        {
            // Errors are keyed by prefix plus field name, so a partial view can map them to its
            // own inputs.
            var errors = new NameValueCollection();

            // The stored value, time included, is compared against midnight today, so any time
            // today passes.
            if (Reminder.Date < DateTime.Now.Date)
            {
                errors.Add(prefix + "Date", "Reminder date can not be in the past. I can't go back in time yet...");
            }

            // Null, empty and whitespace-only descriptions are all rejected.
            if (string.IsNullOrEmpty(Reminder.Description) || string.IsNullOrWhiteSpace(Reminder.Description))
            {
                errors.Add(prefix + "Description", "Description can not be empty");
            }
            // An empty collection means the reminder is valid.
            return errors;
        }

    }
}
