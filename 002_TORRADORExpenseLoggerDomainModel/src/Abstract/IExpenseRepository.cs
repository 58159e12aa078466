using System.Linq;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   public interface IExpenseRepository {
      IQueryable<Expense> AllExpenses { get; }
      void SaveExpense(Expense expense);
      bool DeleteExpense(Expense expense);
      /// <summary>
      /// Id is database-generated, so a new expense has one only after SaveExpense inserts it.
      /// </summary>
      Expense GetExpense(int id);
   }
}
