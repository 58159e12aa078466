using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes;
using Xunit;

namespace TORRADOR.Tests
{
    [Collection("Expenses database")]
    public class RecurringExpensesTests
    {
        /// <summary>
        /// Id "0" adds a new recurring expense; any other id names the one to edit. Enabled is
        /// always true.
        /// </summary>
        private static Dictionary<string, string> Recurring(DateTime date, string type, string category, string amount, string description, string id = "0")
        {
            return new Dictionary<string, string>
            {
                { "RecurringExpense.Id", id }, { "RecurringExpense.ExpenseDate", date.ToString("yyyy-MM-dd") }, { "RecurringExpense.RecurType", type },
                { "RecurringExpense.CategoryId", category }, { "RecurringExpense.Amount", amount }, { "RecurringExpense.Description", description },
                { "RecurringExpense.Enabled", "true" }
            };
        }

        [Fact]
        public void AddValidateAndGroupOnHome()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            // (DayOfWeek + 6) % 7 counts days since Monday, so this is the next Monday after
            // today, never today. On a Wednesday: (3 + 6) % 7 = 2 and 7 - 2 = 5 days ahead; on a
            // Monday it is 7.
            DateTime monday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);

            web.Get("/RecurringExpenses/Add", out body);
            // The Add page preselects type 4 ("Select One") and doesn't offer "Never".
            Assert.Contains("<option selected=\"selected\" value=\"4\">Select One</option>", body);
            Assert.DoesNotContain(">Never</option>", body);

            // Every field is invalid: yesterday, type 4, category -1, amount 0 and a blank
            // description.
            web.Post("/RecurringExpenses/Add", Recurring(DateTime.Today.AddDays(-1), "4", "-1", "0", " "), out body);
            Assert.Contains("Recurring expense date can not be in the past", body);
            Assert.Contains("When I said 'Select One'", body);
            Assert.Contains("You must select a category", body);
            Assert.Contains("Invalid amount", body);
            Assert.Contains("You really ought to include some description", body);

            web.Post("/RecurringExpenses/Add", Recurring(monday, "1", "2", "15", "Groceries"), out body);
            Assert.Contains("Recurring expense added successfully", body);
            // Next year's dates are never in the past, whatever today is.
            web.Post("/RecurringExpenses/Add", Recurring(new DateTime(monday.Year + 1, 1, 5), "2", "3", "900", "Rent"), out body);
            web.Post("/RecurringExpenses/Add", Recurring(new DateTime(monday.Year + 1, 3, 9), "3", "1", "120", "Insurance"), out body);
            // Both type-3 entries fall on day 9 of different months, yet land in the one cell read
            // below.
            web.Post("/RecurringExpenses/Add", Recurring(new DateTime(monday.Year + 1, 4, 9), "3", "1", "80", "TV licence"), out body);

            web.Get("/RecurringExpenses", out body);
            Assert.Matches(@"<td>Monday</td><td>\s*<div class="""">Groceries: 15.00", body);
            Assert.Matches(@"<td>Day 5</td><td>\s*<div class="""">Rent: 900.00", body);
            // Singleline lets the lazy match run across line breaks inside the cell.
            string yearly = Regex.Match(body, "<td>09-TORRADOR</td><td>(.*?)</td>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("Insurance: 120.00", yearly);
            Assert.Contains("TV licence: 80.00", yearly);
        }

        [Fact]
        public void SearchEditFromTheResultsAndDelete()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            // The search window runs from start to ten days later: Gym and Phone fall inside it,
            // "Phone later" at forty days does not.
            DateTime start = DateTime.Today.AddDays(30);
            web.Post("/RecurringExpenses/Add", Recurring(start, "1", "2", "10", "Gym"), out body);
            web.Post("/RecurringExpenses/Add", Recurring(start.AddDays(2), "2", "2", "20", "Phone"), out body);
            web.Post("/RecurringExpenses/Add", Recurring(start.AddDays(40), "2", "2", "30", "Phone later"), out body);

            web.Get("/RecurringExpenses/Search", out body);
            string query = string.Format("/RecurringExpenses/GetSearchResults?sEcho=1&iDisplayStart=0&iDisplayLength=10&iSortCol_0=0&sSortDir_0=asc&fromDate={0:yyyy-MM-dd}&toDate={1:yyyy-MM-dd}&description=",
                start, start.AddDays(10));
            Assert.Equal(2, web.Json("GET", query)["iTotalRecords"]);
            // One row, sorted on column 1 descending: "Phone" comes before "Gym".
            Assert.Equal("Phone", web.Json("GET", query.Replace("iDisplayLength=10&iSortCol_0=0&sSortDir_0=asc", "iDisplayLength=1&iSortCol_0=1&sSortDir_0=desc"))["aaData"][0][1]);
            // Saving through the repository stores markup in the description without going through
            // the web form.
            using (var repo = new SqlRepository())
            {
                repo.SetRepositoryUser(name);
                // Gym is the only recurring expense on start.
                var gym = repo.GetRecurringExpenses(start, start, null, ERecurType.Never).Single();
                gym.Description = "<b>Gym</b>";
                repo.SaveRecurringExpense(gym);
            }
            // the cell holds the text "&lt;b&gt;...", which the session decodes; a raw tag would come as "\u003cb\u003e..."
            web.Get(query + "Gym", out body);
            Assert.Contains("\"<b>Gym</b>\"", body);
            var phone = web.Json("GET", query + "Phone")["aaData"][0];
            Assert.Equal("$20.00", phone[2]);

            // The edit link in column 4 carries sModelId; posting it back as SearchModelId returns
            // to the search page.
            string link = Regex.Match((string)phone[4], "href='([^']+)'").Groups[1].Value;
            string id = Regex.Match(link, @"Edit/(\d+)").Groups[1].Value;
            web.Get(link, out body);
            Assert.Contains("value=\"Phone\"", body);
            var form = Recurring(start.AddDays(2), "2", "2", "25", "Phone plan", id);
            form["SearchModelId"] = Regex.Match(link, "sModelId=(.+)$").Groups[1].Value;
            web.Post("/RecurringExpenses/Edit", form, out body);
            Assert.Contains("Recurring expense edited successfully", body);
            Assert.Contains("<h2>Search recurring expenses</h2>", body);
            Assert.Equal("$25.00", web.Json("GET", query + "Phone")["aaData"][0][2]);

            web.Get("/RecurringExpenses/ConfirmDelete/" + id, out body);
            Assert.Contains("Delete the recurring expense 'Phone plan' of 25.00?", body);
            // Delete answers with JSON, and the window then holds Gym only.
            Assert.Equal(true, web.Json("POST", "/RecurringExpenses/Delete/" + id)["Success"]);
            Assert.Equal(1, web.Json("GET", query)["iTotalRecords"]);
        }
    }
}
