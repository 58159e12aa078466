using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// This shares the database collection with DomainModelTests, so the two classes never run at
    /// the same time.
    /// </summary>
    [Collection("Expenses database")]
    public class ExpensesTests
    {
        /// <summary>
        /// Dates are posted as yyyy-MM-dd.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// The keys carry the "ExpenseModel." prefix so the form binds to the page's model. A null
        /// description leaves the field out of the form entirely.
        /// </summary>
        private static Dictionary<string, string> Expense(string date, string category, string amount, string description, string id = "0")
        {
            var form = new Dictionary<string, string>
            {
                { "ExpenseModel.Id", id }, { "ExpenseModel.ExpenseDate", date }, { "ExpenseModel.CategoryID", category }, { "ExpenseModel.Amount", amount }
            };
            if (description != null)
                form["ExpenseModel.Description"] = description;
            return form;
        }

        private static string Search(string from, string to, string description, int start = 0, int length = 10)
        {
            // These are DataTables server-side parameters: iDisplayStart is the row offset,
            // iDisplayLength the page size, and the sort is by column 0 ascending.
            return string.Format("/Expenses/GetSearchResults?sEcho=1&iDisplayStart={0}&iDisplayLength={1}&iSortCol_0=0&sSortDir_0=asc&fromDate={2}&toDate={3}&description={4}",
                start, length, from, to, description);
        }

        [Fact]
        public void NewExpenseBesideTheRunningTotals()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;

            web.Get("/Expenses", out body);
            Assert.Equal("/Expenses/NewExpense", web.Url);
            Assert.Contains("<option selected=\"selected\" value=\"1\">General</option>", body);
            Assert.Contains("<td>Today</td><td class=\"keep-right\">0.00</td>", body);

            web.Post("/Expenses/NewExpense", Expense(Today, "2", "12.5", "Lunch"), out body);
            Assert.Contains("Expense added successfully", body);
            Assert.Contains("<td>Today</td><td class=\"keep-right\">12.50</td>", body);
            Assert.Contains("<td>Grand total</td><td class=\"keep-right\">12.50</td>", body);

            // Category 0 and amount 0 count as empty, so each gets its own message.
            web.Post("/Expenses/NewExpense", Expense(Today, "0", "0", null), out body);
            Assert.Contains("Amount cannot be empty", body);
            Assert.Contains("Please select a category", body);
            Assert.Contains("Description cannot be empty", body);
        }

        [Fact]
        public void SearchEditAndDelete()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            // Fixed dates keep the search results the same whatever day the test runs.
            web.Post("/Expenses/NewExpense", Expense("2024-03-01", "2", "10", "Lunch"), out body);
            web.Post("/Expenses/NewExpense", Expense("2024-03-05", "3", "500", "Rent March"), out body);
            web.Post("/Expenses/NewExpense", Expense("2024-03-09", "2", "7.5", "Lunch again"), out body);
            web.Post("/Expenses/NewExpense", Expense("2024-04-01", "2", "9", "Lunch in April"), out body);

            Assert.Equal(200, web.Get("/Expenses/Search", out body));
            Assert.Contains("sAjaxSource: '/Expenses/GetSearchResults'", body);
            // The April expense falls outside the range, leaving 3.
            Assert.Equal(3, web.Json("GET", Search("2024-03-01", "2024-03-31", ""))["iTotalRecords"]);
            // With a page size of 1 at offset 1 and a date sort, the page holds the second of the
            // two March lunches, "Lunch again". "Lunch in April" is outside the range.
            var lunches = web.Json("GET", Search("2024-03-01", "2024-03-31", "Lunch", 1, 1));
            Assert.Equal(2, lunches["iTotalDisplayRecords"]);
            var row = Assert.Single(lunches["aaData"]);
            Assert.Equal(new object[] { "09 TORRADOR 24", "Food", "$7.50", "Lunch again" }, ((object[])row).Take(4));

            // Column 4 holds the edit link, which carries an sModelId value in its query string.
            string link = System.Text.RegularExpressions.Regex.Match((string)row[4], "href='(/Expenses/Edit/[^']+)'").Groups[1].Value;
            web.Get(link, out body);
            Assert.Contains("value=\"Lunch again\"", body);
            var form = Expense("2024-03-09", "2", "8", "Lunch changed", System.Text.RegularExpressions.Regex.Match(link, @"Edit/(\d+)").Groups[1].Value);
            // 9 is the length of "sModelId=".
            form["sModelId"] = link.Substring(link.IndexOf("sModelId=") + 9);
            web.Post("/Expenses/Edit", form, out body);
            Assert.Contains("Expense edited successfully", body);
            Assert.Contains("<h2>Search expenses</h2>", body);
            Assert.Equal("Lunch changed", web.Json("GET", Search("2024-03-09", "2024-03-09", ""))["aaData"][0][3]);

            string id = form["ExpenseModel.Id"];
            web.Get("/Expenses/ConfirmDelete/" + id, out body);
            Assert.Contains("Delete the expense 'Lunch changed' of 8.00 on 09 Mar 2024?", body);
            Assert.Equal(true, web.Json("POST", "/Expenses/Delete/" + id)["Success"]);
            Assert.Equal(0, web.Json("GET", Search("2024-03-09", "2024-03-09", ""))["iTotalRecords"]);
        }
    }
}
