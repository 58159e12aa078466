using System;
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// The whole repository, scoped to one user (User) for the per-user figures.
   /// </summary>
   public interface ISqlRepository : ICategoryRepository, IExpenseRepository, IUserRepository, IUsersCategoryRepository,
      IReminderRepository, IRecurringExpenseRepository, IDisposable {
      string User { get; set; }
      /// <summary>
      /// Scopes the per-user queries below to this username; call it before GetUserExpenses or any
      /// spend figure.
      /// </summary>
      void SetRepositoryUser(string username);
      User GetRepositoryUser();
      IEnumerable<Expense> GetUserExpenses();
      IEnumerable<Expense> GetExpensesForYear(int? year = null);
      IEnumerable<GetCategoryTotalsResult> GetExpenseTotals(string categoryDescription = null, int? year = null);
      double GetDailySpend(DateTime date);
      double GetMonthlySpend(int month, int year);
      double GetYearlySpend(int year);
      double GetAvgDailySpendByYear(int year);
      double GetAvgDailySpendOverall();
      double GetAvgMonthlySpendByYear(int year, bool includeCurrentMonth = true);
      double GetAvgMonthlySpendOverall();
      /// <summary>
      /// NewExpenseView compares this month's actual spend against this value to choose the over or
      /// ok status image.
      /// </summary>
      double GetProjectedMonthlySpend();
      double GetProjectedYearlySpend();
      double GetAvgYearlySpend(bool includeCurrentYear = true);
      Dictionary<string, double> GetMonthlySpendList(int month, int year, bool ignoreRent);
      Dictionary<string, double> GetDailySpendList(DateTime date);
      Dictionary<string, double> GetYearlySpendList(int year);
      bool DoesCategoryHaveExpenses(Category category);
   }
}
