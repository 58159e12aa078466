using System;
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// Reminders of the repository user.
   /// </summary>
   public interface IReminderRepository {
      IEnumerable<Reminder> GetReminders(DateTime date);
      /// <summary>
      /// The range form of the single-date query; a reminder's UserId may be null in the table.
      /// </summary>
      IEnumerable<Reminder> GetReminders(DateTime fromDate, DateTime toDate);
      Reminder GetReminder(int id);
      ProcessResult SaveReminder(Reminder reminder);
      ProcessResult DeleteReminder(Reminder reminder);
   }
}
