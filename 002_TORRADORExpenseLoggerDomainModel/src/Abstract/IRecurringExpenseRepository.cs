using System;
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// Recurring expenses; ERecurType.Never stands for every recurrence type.
   /// </summary>
   public interface IRecurringExpenseRepository {
      IEnumerable<RecurringExpense> GetRecurringExpenses(User user, ERecurType recurType);
      /// <summary>
      /// Narrows the user's recurring expenses to a date range as well; save and delete report
      /// through ProcessResult rather than a bool.
      /// </summary>
      IEnumerable<RecurringExpense> GetRecurringExpenses(DateTime fromDate, DateTime toDate, User user, ERecurType recurType);
      RecurringExpense GetRecurringExpense(int id);
      ProcessResult SaveRecurringExpense(RecurringExpense recurringExpense);
      ProcessResult DeleteRecurringExpense(RecurringExpense recurringExpense);
   }
}
