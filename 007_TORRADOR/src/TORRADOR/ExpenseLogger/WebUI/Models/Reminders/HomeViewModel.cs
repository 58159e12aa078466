using System;
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reminders
{
    /// <summary>
    /// View model for the reminder info page (home)
    /// </summary>
    public class HomeViewModel
    {
        /// <summary>
        /// Date for which reminders have been set
        /// </summary>
        public DateTime RemindersDate
        {
            // Reminders are listed around this date, based on DisplayMode.
            get; 
            set;
        }

        /// <summary>
        /// Display mode detailing whether the user is viewing reminders for a selecr day, week, or month
        /// </summary>
        [Ticket(
            ID = TicketId.ShowWeeklyAndMonthlyReminders,
            Summary = "Add ability to show weekly and monthly reminders via one click")]
        public int DisplayMode
        {
            // DisplayMode is a plain int that selects day, week or month scope.
            get;
            set;
        }

        /// <summary>
        /// List of reminders
        /// </summary>
        public IEnumerable<Reminder> Reminders{ get; set;}
    }
}
