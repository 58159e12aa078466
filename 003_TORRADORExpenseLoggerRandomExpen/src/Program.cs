/*
 * Inserts one randomly generated expense for the user "test" and reports it. Logging is set up
 * from the executable's config file, and the connection string is copied from settings. A
 * repository is then opened and supplies the category ids, today's expense count and the user. The
 * expense is built from these and saved, then the result is logged and printed. Any exception is
 * logged as fatal, and the repository is disposed in every case.
 */
using System;
using System.Linq;
using log4net;
using log4net.Config;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.ExpenseLogger.RandomExpenseInserter
{
    public class Program
    {
        [Ticket(ID = 2, Summary = @"Add comprehensive logging for all TORRADOR.* assemblies")]
        static void Main(string[] args)
        {
            XmlConfigurator.Configure(new System.IO.FileInfo("TORRADOR.ExpenseLogger.RandomExpenseInserter.exe.config"));

            DateTime entryPointExecutionDate = DateTime.Now;

            AppConstants.ConnectionString = Properties.Settings.Default.DbConnectionString;

            // Declared outside the try so that the finally block can dispose it, but only if
            // construction succeeded.
            ISqlRepository repo = null;
            try
            {                
                Console.WriteLine("Initializing repository");
                repo = new SqlRepository();

                Console.WriteLine("Preparing random expense to be entered");

                var validCategories = repo.AllCategories.Select(x => x.Id).ToArray();
                Random random = new Random();
                // With no categories, Next(0) returns 0 and the index lookup below throws, which
                // lands in the catch.
                int randomCategoryIndex = random.Next(validCategories.Length);

                // Adding one numbers the new expense after those already dated today, e.g. three
                // existing gives "Random 4".
                int todaysExpenseCount = repo.AllExpenses.Where(x => x.ExpenseDate.Date == DateTime.Now.Date).Count() + 1;

                double amount = 0;

                // Since Millisecond+1 is at most 1000, any nonzero Next(10) gives at least 1. The
                // loop therefore only repeats when Next returns 0. For example, 499 ms and 7 give
                // 1000/500*7 = 14.
                while (amount < .05)
                    amount = 1000.00 / (entryPointExecutionDate.Millisecond + 1) * random.Next(10);

                User user = repo.GetUser("test");

                Expense expense = new Expense();

                expense.UserID = user.Id;
                expense.ExpenseDate = entryPointExecutionDate;
                // The two format parts join into dd-TORRADOR-yyyy, so the month appears as its
                // abbreviated name.
                expense.Description = string.Format("Random {0} for {1}", todaysExpenseCount, DateTime.Now.ToString("dd-MM" + "M-yyyy"));
                expense.CategoryID = validCategories[randomCategoryIndex];
                expense.Amount = amount;
                Category catForMessage = repo.GetCategory(expense.CategoryID);

                string message = string.Format("Added a random expense of ${0:0.00} for category '{1}' for user test", expense.Amount, catForMessage.Description);                               

                repo.SaveExpense(expense);

                // Reached only after SaveExpense returns, so a failed save is logged as fatal
                // rather than as added.
                log.Info(message);
                Console.WriteLine(message);
            }
            catch (Exception ex)
            {
                log.Fatal("Fatal error occured. Quiting.", ex);
            }
            finally
            {
                if (repo != null)
                    repo.Dispose();
            }
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(Program));
    }
}
