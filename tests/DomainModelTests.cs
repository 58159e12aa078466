using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never write to the
    /// shared expenses database in parallel.
    /// </summary>
    [Collection("Expenses database")]
    public class DomainModelTests
    {
        /// <summary>
        /// Now is read once so every date and expected average in a run uses the same clock.
        /// </summary>
        private static readonly DateTime Now = DateTime.Now;
        private static readonly int LastYear = Now.Year - 1;
        /// <summary>
        /// OtherMonth always differs from the current month, so last year's Rent total never mixes
        /// with this month's figures.
        /// </summary>
        private static readonly int OtherMonth = Now.Month == 1 ? 2 : 1;

        /// <summary>
        /// The category is looked up by description, so it must already exist for the repository's
        /// user. The saved expense is returned so the caller can change it and save it again.
        /// </summary>
        private static Expense AddExpense(SqlRepository repo, string category, DateTime date, string description, double amount)
        {
            var expense = new Expense
            {
                UserID = repo.GetRepositoryUser().Id, CategoryID = repo.GetCategory(category).Id,
                ExpenseDate = date, Description = description, Amount = amount
            };
            repo.SaveExpense(expense);
            return expense;
        }

        /// <summary>
        /// Today: lunch 10 and 5 (Food). Last year: 100 (Food) in this month, 50 (Rent) in another.
        /// </summary>
        private static SqlRepository RepositoryWithExpenses()
        {
            var repo = Database.NewRepository();
            AddExpense(repo, "Food", Now, "Lunch", 10);
            AddExpense(repo, "Food", Now, "Lunch", 5);
            // Day 15 exists in every month, so this date is valid whatever the current month is.
            AddExpense(repo, "Food", new DateTime(LastYear, Now.Month, 15), "Dinner", 100);
            AddExpense(repo, "Rent", new DateTime(LastYear, OtherMonth, 15), "Rent", 50);
            return repo;
        }

        [Fact]
        public void EntitiesAreSavedReadAndDeleted()
        {
            using (var repo = Database.NewRepository())
            {
                var user = repo.GetRepositoryUser();
                Assert.Equal(user.Username, repo.GetUser(user.Id).Username);
                Assert.Equal(user.Id, repo.GetUser(new Guid(user.VerifyGuid)).Id);

                // The user id in the description keeps this category apart from the categories
                // other test users create.
                var category = new Category { Description = "Books " + user.Id, UserID = user.Id };
                repo.SaveCategory(category);
                Assert.Equal(category.Id, repo.GetCategory(category.Description).Id);

                // The first save adds the row and the second updates it, so both paths of
                // SaveUsersCategory run.
                var usersCategory = new UsersCategory { UserID = user.Id, DefaultCategoryID = 1 };
                repo.SaveUsersCategory(usersCategory);
                usersCategory.DefaultCategoryID = category.Id;
                repo.SaveUsersCategory(usersCategory);
                Assert.Equal(category.Description, repo.GetUsersCategory(user.Id).Category.Description);
                // A second repository reads what was stored, not the object repo already holds.
                using (var fresh = new SqlRepository())
                    Assert.Equal(category.Id, fresh.GetUser(user.Id).UsersCategories.Single().DefaultCategoryID);

                var expense = AddExpense(repo, category.Description, Now, "Novel", 12.5);
                expense.Amount = 13.25;
                repo.SaveExpense(expense);
                Assert.Equal(13.25, repo.GetExpense(expense.Id).Amount);
                Assert.Equal(category.Description, repo.GetExpense(expense.Id).Category.Description);

                // Rows that refer to the category are deleted before the category, and the
                // category before the user.
                Assert.True(repo.DeleteExpense(expense));
                Assert.Null(repo.GetExpense(expense.Id));
                Assert.True(repo.DeleteUsersCategory(usersCategory));
                Assert.True(repo.DeleteCategory(category));
                Assert.Null(repo.GetCategory(category.Id));
                Assert.True(repo.DeleteUser(user));
                Assert.Null(repo.GetUser(user.Username));
            }
        }

        [Fact]
        public void CheckUserExistsCodes()
        {
            using (var repo = Database.NewRepository())
            {
                var user = repo.GetRepositoryUser();
                // When both the username and the email clash, the username code is the one
                // returned.
                Assert.Equal(Error.ECode.UNIQUE_ALIAS, repo.CheckUserExists(user.Username, user.Email));
                Assert.Equal(Error.ECode.UNIQUE_EMAIL, repo.CheckUserExists("nobody" + user.Id, user.Email));
                Assert.Equal(Error.ECode.NONE, repo.CheckUserExists("nobody" + user.Id, "nobody@localhost"));
                var duplicate = new User { Name = "x", Username = user.Username, Password = "p", Email = "other@localhost", MemberSince = Now };
                // Saving a user with a taken username returns GENERIC, not UNIQUE_ALIAS.
                Assert.Equal(Error.ECode.GENERIC, repo.SaveUser(duplicate));
            }
        }

        [Fact]
        public void SpendsAveragesAndProjections()
        {
            // The second repository adds the same four expenses for another user. The counts of 4
            // and 2 hold only if each query keeps to this repository's user.
            using (var other = RepositoryWithExpenses())
            using (var repo = RepositoryWithExpenses())
            {
                Assert.Equal(4, repo.GetUserExpenses().Count());
                Assert.All(repo.GetUserExpenses(), e => Assert.Equal(repo.GetRepositoryUser().Id, e.UserID));
                Assert.Equal(2, repo.GetExpensesForYear(LastYear).Count());

                Assert.Equal(15, repo.GetDailySpend(Now));
                Assert.Equal(15, repo.GetMonthlySpend(Now.Month, Now.Year));
                Assert.Equal(150, repo.GetYearlySpend(LastYear));
                // Last year's 150 over 365 days is about 0.411 a day.
                Assert.Equal(150.0 / 365, repo.GetAvgDailySpendByYear(LastYear), 9);
                // This year divides by the days so far: on day 40, 15 / 40 = 0.375.
                Assert.Equal(15.0 / Now.DayOfYear, repo.GetAvgDailySpendByYear(Now.Year), 9);
                // Overall covers all 165 over last year's 365 days plus the days so far this year.
                Assert.Equal(165.0 / (365 + Now.DayOfYear), repo.GetAvgDailySpendOverall(), 9);
                // 150 over 12 months is 12.5.
                Assert.Equal(12.5, repo.GetAvgMonthlySpendByYear(LastYear), 9);
                // The month count is last year's 12 plus the months so far this year: in March,
                // 165 / 15 = 11.
                Assert.Equal(165.0 / (12 + Now.Month), repo.GetAvgMonthlySpendOverall(), 9);
                // The current year counts as a fraction of a year by month: in June, 165 / 1.5 =
                // 110.
                Assert.Equal(165 / (1 + Now.Month / 12.0), repo.GetAvgYearlySpend(), 9);
                // With false the current year is left out, so only last year's 150 remains.
                Assert.Equal(150, repo.GetAvgYearlySpend(false), 9);

                // Last year's total is weighted 0.3 and this year's pace over 365 days 0.7. On day
                // 73: 45 + 15 / 73 * 365 * 0.7 = 45 + 52.5 = 97.5.
                Assert.Equal(150 * 0.3 + 15.0 / Now.DayOfYear * 365 * 0.7, repo.GetProjectedYearlySpend(), 9);
                // This month's history is (100 + 15) / 2; the earlier months of this year are empty.
                Assert.Equal(57.5, repo.GetProjectedMonthlySpend(), 9);
            }
        }

        [Fact]
        public void ProjectionsWithThisYearOnly()
        {
            using (var repo = Database.NewRepository())
            {
                AddExpense(repo, "Food", Now, "Lunch", 20);

                // With no earlier year the projection is this year's pace alone: on day 73, 20 /
                // 73 * 365 = 100.
                Assert.Equal(20.0 / Now.DayOfYear * 365, repo.GetProjectedYearlySpend(), 9);
                Assert.Equal(20, repo.GetProjectedMonthlySpend(), 9);
            }
        }

        [Fact]
        public void SpendListsAndCategoryTotals()
        {
            using (var repo = RepositoryWithExpenses())
            {
                // The two lunches share one key, so their amounts add up: 10 + 5 = 15.
                Assert.Equal(new Dictionary<string, double> { { "Lunch", 15 } }, repo.GetDailySpendList(Now));
                var month = repo.GetMonthlySpendList(OtherMonth, LastYear, false);
                // The list has one entry for every day of the month, including days with no spend.
                Assert.Equal(DateTime.DaysInMonth(LastYear, OtherMonth), month.Count);
                Assert.Equal(50, month.Values.Sum());
                Assert.Equal(0, repo.GetMonthlySpendList(OtherMonth, LastYear, true).Values.Sum());

                var totals = repo.GetExpenseTotals(null, LastYear).ToList();
                // A total is listed for every category in every month, zero when nothing was
                // spent, so the count is 12 times the number of categories.
                Assert.Equal(12 * repo.AllCategories.Count(), totals.Count);
                Assert.Equal(100, totals.Single(t => t.CategoryDescription == "Food" && t.Month == Now.Month).Amount);
                Assert.Equal(50, totals.Single(t => t.CategoryDescription == "Rent" && t.Month == OtherMonth).Amount);
                Assert.Equal(0, totals.Single(t => t.CategoryDescription == "Travel" && t.Month == OtherMonth).Amount);

                var food = repo.GetExpenseTotals("Food").ToList();
                Assert.Equal(Enumerable.Range(1, 12), food.Select(t => t.Month));
                // Without a year the totals cover every year: this month's Food is 100 last year
                // plus 15 today, which is 115.
                Assert.Equal(Now.Month == OtherMonth ? 0 : 115, food.Single(t => t.Month == Now.Month).Amount);
            }
        }

        [Fact]
        public void DoesCategoryHaveExpenses()
        {
            using (var repo = Database.NewRepository())
            {
                var category = new Category { Description = "Unused " + repo.GetRepositoryUser().Id };
                repo.SaveCategory(category);
                Assert.False(repo.DoesCategoryHaveExpenses(category));
                AddExpense(repo, category.Description, Now, "First", 1);
                Assert.True(repo.DoesCategoryHaveExpenses(category));
            }
        }

        [Fact]
        public void RemindersForADayAndARange()
        {
            using (var repo = Database.NewRepository())
            {
                var userId = repo.GetRepositoryUser().Id;
                foreach (var day in new[] { 0, 0, 3, 10 })
                    Assert.Equal(ProcessResult.ECode.Success, repo.SaveReminder(new Reminder { UserId = userId, Date = Now.Date.AddDays(day).AddHours(9), Description = "Pay " + day }).Code);

                Assert.Equal(2, repo.GetReminders(Now).Count());
                // Today's 9:00 reminders come before Now in the afternoon, and the one three days
                // out comes after Now.AddDays(3) in the early morning. The count of 3 holds at any
                // hour only if both ends are compared by date.
                Assert.Equal(3, repo.GetReminders(Now, Now.AddDays(3)).Count());
                var reminder = repo.GetReminders(Now.AddDays(10)).Single();
                reminder.Description = "Changed";
                repo.SaveReminder(reminder);
                Assert.Equal("Changed", repo.GetReminder(reminder.Id).Description);
                Assert.Equal(ProcessResult.ECode.Success, repo.DeleteReminder(reminder).Code);
                Assert.Null(repo.GetReminder(reminder.Id));
                // A reminder with no description is rejected with SaveError.
                Assert.Equal(ProcessResult.ECode.SaveError, repo.SaveReminder(new Reminder { UserId = userId, Date = Now }).Code);
            }
        }

        [Fact]
        public void RecurringExpensesByTypeAndRange()
        {
            using (var repo = Database.NewRepository())
            {
                var user = repo.GetRepositoryUser();
                foreach (var type in new[] { ERecurType.Weekly, ERecurType.Weekly, ERecurType.Monthly, ERecurType.Yearly })
                    repo.SaveRecurringExpense(new RecurringExpense
                    {
                        UserId = user.Id, CategoryId = 1, ExpenseDate = Now.Date.AddDays((int)type * 10), Description = type.ToString(),
                        Amount = 9.99, RecurType = (byte)type, Enabled = true
                    });

                Assert.Equal(2, repo.GetRecurringExpenses(user, ERecurType.Weekly).Count());
                Assert.Single(repo.GetRecurringExpenses(user, ERecurType.Yearly));
                // Passed as the type, ERecurType.Never matches every type, so all four come back.
                Assert.Equal(4, repo.GetRecurringExpenses(user, ERecurType.Never).Count());
                Assert.Equal(3, repo.GetRecurringExpenses(Now, Now.AddDays(20), null, ERecurType.Never).Count());
                Assert.Single(repo.GetRecurringExpenses(Now, Now.AddDays(20), user, ERecurType.Monthly));

                var yearly = repo.GetRecurringExpenses(user, ERecurType.Yearly).Single();
                // The delete goes through a freshly fetched instance, not the one returned by the
                // earlier query.
                Assert.Equal(ProcessResult.ECode.Success, repo.DeleteRecurringExpense(repo.GetRecurringExpense(yearly.Id)).Code);
                Assert.Null(repo.GetRecurringExpense(yearly.Id));
            }
        }

        [Fact]
        public void SignInCodesAndVerification()
        {
            using (var repo = Database.NewRepository())
            {
                var auth = new SqlAuthenticationService(repo);
                var user = Database.NewUser(repo, "v");
                user.Verified = false;
                repo.SaveUser(user);
                Error.ECode code;

                // The checks run in order: unknown user, then wrong password, then unverified. An
                // unverified user with a wrong password gets WRONG_PASSWORD.
                Assert.False(auth.SignIn("nobody-at-all", "x", out code));
                Assert.Equal(Error.ECode.UNKNOWN_USER, code);
                Assert.False(auth.SignIn(user.Username, "wrong", out code));
                Assert.Equal(Error.ECode.WRONG_PASSWORD, code);
                Assert.False(auth.SignIn(user.Username, "secret1", out code));
                Assert.Equal(Error.ECode.NOT_VERIFIED, code);

                // A code that is not a GUID, an unknown GUID and a wrong password all return false
                // rather than throw.
                Assert.False(auth.VerifyUser("not-a-code", "secret1"));
                Assert.False(auth.VerifyUser(Guid.NewGuid().ToString(), "secret1"));
                Assert.False(auth.VerifyUser(user.VerifyGuid, "wrong"));
                Assert.True(auth.VerifyUser(user.VerifyGuid, "secret1"));
                Assert.True(auth.SignIn(user.Username, "secret1", out code));
                Assert.Equal(Error.ECode.NONE, code);

                var password = auth.GetRandomPassword(8);
                Assert.Equal(8, password.Length);
                Assert.NotEqual(password, auth.GetRandomPassword(8));
            }
        }

        [Fact]
        public void RandomExpenseInserterAddsForUserTest()
        {
            // MONO_IOMAP=all lets Mono resolve Windows-style paths, ignoring case and accepting
            // backslashes.
            var environment = new Dictionary<string, string> { { "MONO_IOMAP", "all" } };
            Func<KeyValuePair<int, string>> run = () => Repo.Run("mono", "TORRADOR.ExpenseLogger.RandomExpenseInserter.exe", "003_TORRADORExpenseLoggerRandomExpen/bin/Debug", environment);
            using (var repo = Database.NewRepository())
            {
                Assert.Contains("Fatal error occured. Quiting.", run().Value);
                // The first run after a build starts from the pristine .exe.config.
                File.Copy(Path.Combine(Repo.Root, "003_TORRADORExpenseLoggerRandomExpen/App.config"), Path.Combine(Repo.Root, "003_TORRADORExpenseLoggerRandomExpen/bin/Debug/TORRADOR.ExpenseLogger.RandomExpenseInserter.exe.config"), true);

                // The inserter adds its expense for the user named "test", which must exist before
                // the second run.
                var test = Database.NewUser(repo, "t");
                test.Username = "test";
                repo.SaveUser(test);
                var added = run().Value;

                Assert.Matches(@"Added a random expense of \$\d+\.\d\d for category '\w+' for user test", added);
                // Exactly one expense shows that one run adds one row.
                Assert.Single(repo.AllExpenses.Where(e => e.UserID == test.Id));
            }
        }
    }
}
