/*
 * Reads and writes an expense logger's users, categories, user categories, expenses, reminders and
 * recurring expenses through LINQ to SQL, and computes spending totals, averages and projections
 * from the expenses. The constructor creates one data context, and every table and every save or
 * delete goes through it, so a SubmitChanges from any method also writes whatever else is pending
 * on that context. Most statistics and the reminder lookups are limited to the repository user,
 * which must be set through SetRepositoryUser or User before they are called. Saves insert when Id
 * is 0, and each method reports failure its own way: rethrown, false, an error code, a
 * ProcessResult, or only logged. Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using log4net;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete {
   public sealed class SqlRepository : ISqlRepository, IDisposable {

      #region Variables

      private static readonly ILog log = LogManager.GetLogger(typeof(SqlRepository));
      private string connectionString;
      /// <summary>
      /// The single data context behind every table field, so all of them share its change tracking
      /// and its connection.
      /// </summary>
      private ExpensesDataContext ctx;
      /// <summary>
      /// The repository user. GetUserExpenses, the spending statistics built on it,
      /// GetExpenseTotals and GetReminders read its Id, so it must be set first.
      /// </summary>
      private User m_user;
      private Table<User> usersTable;
      private Table<Expense> expensesTable;
      private Table<Category> categoriesTable;
      private Table<UsersCategory> usersCategoriesTable;
      private Table<Reminder> remindersTable;
      private Table<RecurringExpense> recurringExpensesTable;

      #endregion

      #region Properties

      public string User {
         get {
            if (m_user == null) { return null; }
            else { return m_user.Username; }
         }
         set {
            try {
               // First throws when no row matches. The catch then clears the repository user, so
               // an unknown or null name leaves no user set rather than the previous one.
               m_user = usersTable.First(f => f.Username == value);
            } catch (Exception) {
               m_user = null;
               log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.User: Unable to determine repository user");
            }
         }
      }

      #endregion

      #region Constructor

      public SqlRepository() {
         // Each repository builds its own context from this connection string, so entities loaded
         // by one repository are not tracked by another.
         connectionString = AppConstants.ConnectionString;
         ctx = new ExpensesDataContext(connectionString);
         usersTable = ctx.GetTable<User>();
         expensesTable = ctx.GetTable<Expense>();
         categoriesTable = ctx.GetTable<Category>();
         usersCategoriesTable = ctx.GetTable<UsersCategory>();
         remindersTable = ctx.GetTable<Reminder>();
         recurringExpensesTable = ctx.GetTable<RecurringExpense>();
      }

      #endregion

      #region Public methods

      public void SetRepositoryUser(string username) {
         User = username;
      }

      public User GetRepositoryUser() {
         return m_user;
      }

      public IEnumerable<Expense> GetUserExpenses() {
         // The declared return type is IEnumerable, so a Where or Sum that a caller adds runs in
         // memory over the rows this query returns. Each enumeration queries the database again.
         return AllExpenses.Where(e => e.UserID == m_user.Id);
      }

      #endregion

      #region ICategoryRepository

      public IQueryable<Category> AllCategories {
         get { return categoriesTable; }
      }

      public void SaveCategory(Category category) {
         try {
            // An Id of 0 marks a new row. Any other Id is treated as an existing row, and its
            // current values are kept over the database's. Failures are logged and raised again.
            if (category.Id == 0) {
               categoriesTable.InsertOnSubmit(category);
            } else {
               // With RefreshMode.KeepCurrentValues, the object's current field values win over
               // the values read back from the database, so the following SubmitChanges writes
               // them.
               categoriesTable.Context.Refresh(RefreshMode.KeepCurrentValues, category);
            }
            categoriesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveCategory: Unable to save category.", ex);
            // Rethrown after logging, unlike DeleteCategory, which reports failure as false.
            throw;
         }
      }

      public bool DeleteCategory(Category category) {
         try {
            categoriesTable.DeleteOnSubmit(category);
            categoriesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteCategory: Unable to delete category.", ex);
            return false;
         }
         return true;
      }

      public Category GetCategory(int id) {
         // Returns null when no category has this Id.
         return AllCategories.Where(c => c.Id == id).FirstOrDefault();
      }

      public Category GetCategory(string description) {
         // The first category whose description matches exactly, or null if none does.
         return AllCategories.Where(c => c.Description == description).FirstOrDefault();
      }

      #endregion

      #region IExpenseRepository

      public IQueryable<Expense> AllExpenses {
         get { return expensesTable; }
      }

      /// <summary>
      /// Same insert-or-refresh rule as SaveCategory. Errors are logged and rethrown.
      /// </summary>
      public void SaveExpense(Expense expense) {
         try {
            if (expense.Id == 0) {
               expensesTable.InsertOnSubmit(expense);
            } else {
               expensesTable.Context.Refresh(RefreshMode.KeepCurrentValues, expense);
            }
            expensesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveExpense: Unable to save expense.", ex);
            throw;
         }
      }

      public bool DeleteExpense(Expense expense) {
         try {
            expensesTable.DeleteOnSubmit(expense);
            expensesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteExpense: Unable to delete expense.", ex);
            return false;
         }
         return true;
      }

      public Expense GetExpense(int id) {
         return AllExpenses.Where(e => e.Id == id).FirstOrDefault();
      }

      #endregion

      #region IUserRepository

      public IQueryable<User> AllUsers {
         get { return usersTable; }
      }

      /// <summary>
      /// Follows the same insert-or-refresh path, but a failure is returned as GENERIC instead of
      /// being thrown, and NONE means the changes were submitted.
      /// </summary>
      public Error.ECode SaveUser(User user) {
         try {
            if (user.Id == 0) {
               usersTable.InsertOnSubmit(user);
            } else {
               usersTable.Context.Refresh(RefreshMode.KeepCurrentValues, user);
            }
            usersTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveUser: Unable to save user.", ex);
            return Error.ECode.GENERIC;
         }
         return Error.ECode.NONE;
      }

      public bool DeleteUser(User user) {
         try {
            usersTable.DeleteOnSubmit(user);
            usersTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteUser: Unable to delete user.", ex);
            return false;
         }
         return true;
      }

      public User GetUser(int id) {
         User user = AllUsers.Where(u => u.Id == id).FirstOrDefault();
         return user;
      }

      public User GetUser(string username) {
         User user = AllUsers.Where(u => u.Username.Equals(username)).FirstOrDefault();
         return user;
      }

      public User GetUser(Guid userGuid) {
         // The Guid is compared as the text ToString gives it, which is 32 lowercase hex digits
         // split by hyphens, so VerifyGuid must hold that same form.
         User user = AllUsers.Where(u => u.VerifyGuid == userGuid.ToString()).FirstOrDefault();
         return user;
      }

      public Error.ECode CheckUserExists(string username, string email) {
         // The username is checked before the email, so when both are taken the result is
         // UNIQUE_ALIAS.
         User user = AllUsers.Where(u => u.Username == username).FirstOrDefault();
         if (user != null) {
            return Error.ECode.UNIQUE_ALIAS;
         }

         user = AllUsers.Where(u => u.Email == email).FirstOrDefault();
         if (user != null) {
            return Error.ECode.UNIQUE_EMAIL;
         }

         return Error.ECode.NONE;
      }

      #endregion

      #region IUsersCategoryRepository

      public IQueryable<UsersCategory> AllUsersCategories {
         get { return usersCategoriesTable; }
      }

      public void SaveUsersCategory(UsersCategory usersCategory) {
         try {
            if (usersCategory.Id == 0) {
               usersCategoriesTable.InsertOnSubmit(usersCategory);
            } else {
               usersCategoriesTable.Context.Refresh(RefreshMode.KeepCurrentValues, usersCategory);
            }
            // A failed submit here is only logged. The caller gets no error code and no exception.
            usersCategoriesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveUsersCategory: Unable to save user category.", ex);
         }
      }

      public bool DeleteUsersCategory(UsersCategory usersCategory) {
         try {
            usersCategoriesTable.DeleteOnSubmit(usersCategory);
            usersCategoriesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteUsersCategory: Unable to delete user category.", ex);
            return false;
         }
         return true;
      }

      public UsersCategory GetUsersCategory(int userId) {
         // First throws when the user has no row. When the user has several rows, this returns one
         // of them.
         return usersCategoriesTable.First(uc => uc.UserID == userId);
      }

      #endregion

      #region Extended methods

      public IEnumerable<Expense> GetExpensesForYear(int? year = null) {
         // A null year returns every expense of the repository user. Otherwise expenses are kept
         // only when their date falls in that year.
         IEnumerable<Expense> expenses = year != null ? GetUserExpenses().Where(e => e.ExpenseDate.Year == year) : GetUserExpenses();
         return expenses;
      }

      public IEnumerable<GetCategoryTotalsResult> GetExpenseTotals(string categoryDescription = null, int? year = null) {
         // ToList runs the stored procedure here, while the context is still open, and m_user must
         // be set. The two optional arguments are passed through as given.
         List<GetCategoryTotalsResult> expenseTotals = ctx.SP_GetCategoryTotals(categoryDescription, year, m_user.Id).ToList();
         return expenseTotals;
      }

      public double GetDailySpend(DateTime date) {
         // Only the date part is compared, so every expense of that day counts whatever its time.
         // A day with no expenses sums to 0.
         double amt = GetUserExpenses()
            .Where(e => e.ExpenseDate.Date.Equals(date.Date))
            .Select(a => a.Amount)
            .Sum();

         return amt;
      }

      public double GetMonthlySpend(int month, int year) {
         double amt = GetUserExpenses()
            .Where(e => e.ExpenseDate.Month == month && e.ExpenseDate.Year == year)
            .Select(a => a.Amount)
            .Sum();

         return amt;
      }

      public double GetYearlySpend(int year) {
         double amt = GetUserExpenses()
            .Where(e => e.ExpenseDate.Year == year)
            .Select(a => a.Amount)
            .Sum();

         return amt;
      }

      public double GetAvgDailySpendByYear(int year) {
         double amt = GetUserExpenses()
            .Where(e => e.ExpenseDate.Year == year)
            .Select(e => e.Amount)
            .Sum();

         // For the current year the divisor is the days gone so far, today included; past years
         // always use 365. Example: 500 spent by day 50 gives 10, and 730 in a past year gives 2.
         int daysInYear = (year == DateTime.Now.Year) ? DateTime.Now.DayOfYear : 365;

         double result = amt / daysInYear;
         return result;
      }

      public double GetAvgDailySpendOverall() {
         double ttlAmt = GetUserExpenses().Select(x => x.Amount).Sum();
         // Counts distinct years that have expenses, not the span between them. Example: expenses
         // in two earlier years and this one, called on day 100, give (3 - 1) * 365 + 100 = 830
         // days.
         int yearsUsed = GetUserExpenses().Select(y => y.ExpenseDate.Year).Distinct().Count() - 1;
         int ttlDays = (yearsUsed * 365) + DateTime.Now.DayOfYear;

         return ttlAmt / ttlDays;
      }

      public double GetAvgMonthlySpendByYear(int year, bool includeCurrentMonth = true) {
         double result = 0;
         double ttlAmt = 0;
         // In January with includeCurrentMonth false this is 0, and the current year's average is 0.
         int monthsSoFar = includeCurrentMonth ? DateTime.Now.Month : DateTime.Now.Month - 1;

         if (year == DateTime.Now.Year) {
            // Each month is a separate GetMonthlySpend call and so its own database query.
            // Example: in May with includeCurrentMonth false, months 1 to 4 are summed and divided
            // by 4.
            for (int i = 1; i <= monthsSoFar; i++) {
               ttlAmt = ttlAmt + GetMonthlySpend(i, year);
            }
            result = (monthsSoFar > 0) ? ttlAmt / monthsSoFar : 0;
         } else {
            for (int i = 1; i <= 12; i++) {
               ttlAmt = ttlAmt + GetMonthlySpend(i, year);
            }
            // A past year is always divided by 12, even when some of its months have no expenses.
            result = ttlAmt / 12;
         }

         return result;
      }

      public double GetAvgMonthlySpendOverall() {
         int yearsUsed = GetUserExpenses().Select(e => e.ExpenseDate.Year).Distinct().Count() - 1;
         // Example: expenses in three distinct years, called in June, give (3 - 1) * 12 + 6 = 30
         // months.
         int ttlMonths = (yearsUsed * 12) + DateTime.Now.Month;

         double ttlAmt = GetUserExpenses().Select(e => e.Amount).Sum();

         return ttlAmt / ttlMonths;
      }

      [TicketAttribute(ID = 10, Summary = "Implement a better projected spends logic")]
      public double GetProjectedMonthlySpend() {
         double result = 0;

         IEnumerable<int> years = GetUserExpenses().Select(f => f.ExpenseDate.Year).Distinct();

         double currentMonthlySpends = 0;
         double avgMonthlySpends = 0;

         // Get average current month's historic spends
         int years_used = 0;
         // The current year is in this list when it has expenses, so this month so far counts as
         // one of the years. Years with nothing spent in this month are left out of the average.
         // Example: 400 and 600 in two years and 0 in a third gives 500.
         foreach (int year in years) {
            double ttlCurrentMonthHistoricSpend = GetMonthlySpend(DateTime.Now.Month, year);
            if (ttlCurrentMonthHistoricSpend > 0) {
               avgMonthlySpends = avgMonthlySpends + ttlCurrentMonthHistoricSpend;
               years_used++;
            }
         }

         double avgCurrentMonthlySpend = (years_used > 0) ? avgMonthlySpends / years_used : 0;

         // Get average monthly spends this year
         double avgMonthlySpendsThisyear = GetAvgMonthlySpendByYear(DateTime.Now.Year, false);

         // Calculate average betwen the past and current year's spends
         // If there are no current year's monthly expenses for another
         // part of the equation, use 100% historic spend otherwise if there
         // are no historic expenses use 100% current spend
         double orig_percent = (avgCurrentMonthlySpend == 0) ? 0 : (avgMonthlySpendsThisyear == 0) ? 1 : 0.4;
         double new_percent = (avgMonthlySpendsThisyear == 0) ? 0 : (avgCurrentMonthlySpend == 0) ? 1 : 0.6;

         // Factor to use if there are no user expenses yet
         if (orig_percent == 0 && new_percent == 0) {
            double ttlCurrentMonthAmt = 0;
            int daysUsed = 0;
            for (int i = 1; i < DateTime.Now.Day; i++) {
               double ttlCurrentMonthTodaySpend = GetDailySpend(new DateTime(DateTime.Now.Year, DateTime.Now.Month, i));
               if (ttlCurrentMonthTodaySpend > 0) {
                  ttlCurrentMonthAmt = ttlCurrentMonthAmt + ttlCurrentMonthTodaySpend;
                  daysUsed++;
               }
            }

            double avgCurrentDailySpend = (daysUsed > 0) ? ttlCurrentMonthAmt / daysUsed : 0;
            result = avgCurrentDailySpend * DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
         } else {
            // Each weight is 0 when its average is 0, and the other weight is then 1.
            // Example: historic 500 and this year 300 give 500 * 0.4 + 300 * 0.6 = 380.
            result = (avgCurrentMonthlySpend * orig_percent) + (avgMonthlySpendsThisyear * new_percent);
         }

         return result;
      }

      [TicketAttribute(ID = 10, Summary = "Implement a better projected spends logic")]
      public double GetProjectedYearlySpend() {
         double result = 0;

         // Passing false leaves the current year out, so this is the average over earlier years
         // only.
         double pastYrsAvgSpend = GetAvgYearlySpend(false);

         // Get average spends for this year
         double ttlThisYearAmt = GetUserExpenses().Where(e => e.ExpenseDate.Year == DateTime.Now.Year).Select(e => e.Amount).Sum() / DateTime.Now.DayOfYear;

         // Calculate average betwen the past and current year's spends
         double pastYrsPct = (pastYrsAvgSpend == 0) ? 0 : 0.3;
         double thisYrsPct = (pastYrsAvgSpend == 0) ? 1 : 0.7;

         // Example: 3650 spent by day 100 gives 36.5 a day, and 36.5 * 365 * 0.7 = 9325.75, plus
         // 30% of the past yearly average when that average is not 0 (with no past average,
         // 36.5 * 365 = 13322.5).
         result = (pastYrsAvgSpend * pastYrsPct) + (ttlThisYearAmt * 365 * thisYrsPct);
         return result;
      }

      public double GetAvgYearlySpend(bool includeCurrentYear = true) {
         // One entry for each distinct year in which the repository user has at least one expense.
         List<int> years = GetUserExpenses().OrderBy(e => e.ExpenseDate.Year).Select(e => e.ExpenseDate.Year).Distinct().ToList();

         // The list is distinct, so Remove drops the single current-year entry when there is one.
         if (!includeCurrentYear) { years.Remove(DateTime.Now.Year); }


         double ttlAmt = 0;
         int yrCount = 0;
         for (int i = 1; i <= years.Count; i++) {
            double yrAmt = GetYearlySpend(years[i - 1]);
            if (yrAmt > 0) {
               ttlAmt = ttlAmt + yrAmt;
               // yrCount becomes the 1-based position of the last year with a positive total, so a
               // year before it whose total is 0 still counts in the divisor.
               yrCount = i;
            }
         }

         // The current year counts as the part of it gone by. Example: two earlier years with
         // spending and the current year, called in June: yrCount is 3 - 1 = 2, and the divisor is
         // 2 + 6 / 12 = 2.5.
         bool hasCurrentYear = years.Contains(DateTime.Now.Year);
         if (hasCurrentYear) { yrCount--; }
         double yearsCounted = yrCount + (hasCurrentYear ? DateTime.Now.Month / 12.0 : 0);

         return (yearsCounted > 0) ? ttlAmt / yearsCounted : 0;
      }

      /// <summary>
      /// This is a chart based method that returns the spent amounts for each day of the given month
      /// </summary>
      public Dictionary<string, double> GetMonthlySpendList(int month, int year, bool ignoreRent) {
         Dictionary<string, double> spendList = new Dictionary<string, double>();
         // Gives one entry for each day of the month, with 0 for days that have no expenses. Each
         // day runs its own query.
         for (int i = 1; i <= DateTime.DaysInMonth(year, month); i++) {
            DateTime date = new DateTime(year, month, i);
            double amt = (!ignoreRent)
               ? GetUserExpenses().Where(p => p.ExpenseDate.Date.Equals(date.Date)).Select(p => p.Amount).Sum()
               : GetUserExpenses().Where(p => p.ExpenseDate.Date.Equals(date.Date) && !String.IsNullOrEmpty(p.Description) && !p.Description.ToLower().Contains("rent")).Select(p => p.Amount).Sum();

            spendList.Add(date.ToString("dd TORRADOR yy"), amt);
         }
         return spendList;
      }

      /// <summary>
      /// This is a chart based method that returns the spent amounts for each expense of the given day
      /// </summary>
      public Dictionary<string, double> GetDailySpendList(DateTime date) {
         Dictionary<string, double> spendList = new Dictionary<string, double>();

         IEnumerable<Expense> expenses = GetUserExpenses().Where(e => e.ExpenseDate.Date.Equals(date.Date));
         foreach (Expense expense in expenses) {
            double existing;
            // For a new description TryGetValue leaves existing at 0, so repeated descriptions add
            // up into one entry. Expenses with no description share the entry "".
            string description = expense.Description ?? "";
            spendList.TryGetValue(description, out existing);
            spendList[description] = existing + expense.Amount;
         }
         return spendList;
      }

      /// <summary>
      /// This is a chart based method that returns the spent amounts for each month of the given year
      /// </summary>
      public Dictionary<string, double> GetYearlySpendList(int year) {
         Dictionary<string, double> spendList = new Dictionary<string, double>();
         for (int i = 1; i <= 12; i++) {
            DateTime date = new DateTime(year, i, 1);
            // Adds twelve entries, January to December, and each one is a separate GetMonthlySpend
            // query.
            spendList.Add(date.ToString("TORRADOR yy"), GetMonthlySpend(date.Month, date.Year));
         }
         return spendList;
      }

      [TicketAttribute(ID = 9, Summary = "Implement the Options section's delete category functionality")]
      public bool DoesCategoryHaveExpenses(Category category) {
         // Counts the expenses of every user in this category, not just the repository user's, and
         // the count runs in the database.
         int count = expensesTable.Where(e => e.CategoryID == category.Id).Count();
         return (count > 0);
      }

      #endregion

      #region IReminderRepository

      public IEnumerable<Reminder> GetReminders(DateTime date) {
         // Covers the whole of that one day.
         return GetReminders(date, date);
      }

      /// <summary>
      /// The repository user's reminders from the start of fromDate to the end of toDate, by date.
      /// </summary>
      public IEnumerable<Reminder> GetReminders(DateTime fromDate, DateTime toDate) {
         DateTime from = fromDate.Date;
         // The end bound is exclusive and set to the next midnight, so reminders at any time on
         // toDate are included. Example: a toDate of the 5th gives r.Date < the 6th at 00:00.
         DateTime to = toDate.Date.AddDays(1);
         // ToList runs the query immediately, reading m_user.Id here, so a later change of
         // repository user does not alter the returned list.
         return remindersTable.Where(r => r.UserId == m_user.Id && r.Date >= from && r.Date < to).OrderBy(r => r.Date).ToList();
      }

      public Reminder GetReminder(int id) {
         // Looks up by Id among all users' reminders. Returns null when none matches.
         return remindersTable.Where(r => r.Id == id).FirstOrDefault();
      }

      public ProcessResult SaveReminder(Reminder reminder) {
         try {
            if (reminder.Id == 0) {
               // An existing reminder is not refreshed. Its changes are written only if this
               // context is already tracking the object, for example one returned by GetReminder.
               remindersTable.InsertOnSubmit(reminder);
            }
            remindersTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveReminder: Unable to save reminder.", ex);
            // The exception is logged and handed back in the result, not thrown.
            return new ProcessResult(ProcessResult.ECode.SaveError, ex);
         }
         return new ProcessResult(ProcessResult.ECode.Success, "", "");
      }

      public ProcessResult DeleteReminder(Reminder reminder) {
         try {
            remindersTable.DeleteOnSubmit(reminder);
            remindersTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteReminder: Unable to delete reminder.", ex);
            return new ProcessResult(ProcessResult.ECode.SaveError, ex);
         }
         return new ProcessResult(ProcessResult.ECode.Success, "", "");
      }

      #endregion

      #region IRecurringExpenseRepository

      public IEnumerable<RecurringExpense> GetRecurringExpenses(User user, ERecurType recurType) {
         // ERecurType.Never turns off the recurrence filter and returns every type. Any other
         // value is compared with the stored byte.
         return recurringExpensesTable.Where(r => r.UserId == user.Id && (recurType == ERecurType.Never || r.RecurType == (byte)recurType)).ToList();
      }

      /// <summary>
      /// Recurring expenses dated from the start of fromDate to the end of toDate; a null user
      /// means the repository user.
      /// </summary>
      public IEnumerable<RecurringExpense> GetRecurringExpenses(DateTime fromDate, DateTime toDate, User user, ERecurType recurType) {
         // A null user means the repository user, so m_user must then be set.
         int userId = (user ?? m_user).Id;
         DateTime from = fromDate.Date;
         DateTime to = toDate.Date.AddDays(1);
         return recurringExpensesTable.Where(r => r.UserId == userId && r.ExpenseDate >= from && r.ExpenseDate < to
            && (recurType == ERecurType.Never || r.RecurType == (byte)recurType)).ToList();
      }

      public RecurringExpense GetRecurringExpense(int id) {
         return recurringExpensesTable.Where(r => r.Id == id).FirstOrDefault();
      }

      public ProcessResult SaveRecurringExpense(RecurringExpense recurringExpense) {
         try {
            if (recurringExpense.Id == 0) {
               // As in SaveReminder, an existing row is written only through the context's change
               // tracking, with no Refresh.
               recurringExpensesTable.InsertOnSubmit(recurringExpense);
            }
            recurringExpensesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.SaveRecurringExpense: Unable to save recurring expense.", ex);
            return new ProcessResult(ProcessResult.ECode.SaveError, ex);
         }
         return new ProcessResult(ProcessResult.ECode.Success, "", "");
      }

      public ProcessResult DeleteRecurringExpense(RecurringExpense recurringExpense) {
         try {
            recurringExpensesTable.DeleteOnSubmit(recurringExpense);
            // Deleting an object the context is not tracking fails, and that failure comes back as
            // SaveError.
            recurringExpensesTable.Context.SubmitChanges();
         } catch (Exception ex) {
            log.Error("TORRADOR.ExpenseLogger.DomainModel.Concrete.SqlRepository.DeleteRecurringExpense: Unable to delete recurring expense.", ex);
            return new ProcessResult(ProcessResult.ECode.SaveError, ex);
         }
         return new ProcessResult(ProcessResult.ECode.Success, "", "");
      }

      #endregion

      #region IDisposable

      public void Dispose() {
         // After this, no table or query in the repository can be used, because all of them depend
         // on this context.
         ctx.Dispose();
         GC.SuppressFinalize(this);
      }

      #endregion

   }
}
