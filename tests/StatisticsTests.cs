using System;
using System.Collections.Generic;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// Tests in this collection never run in parallel, because they all post to and read the same
    /// expenses database.
    /// </summary>
    [Collection("Expenses database")]
    public class StatisticsTests
    {
        /// <summary>
        /// A user with Food 20 and Rent 700 in March 2024, Food 35 in July 2024, Food 42 in January
        /// 2025 and Rent 710 in February 2025.
        /// </summary>
        private static WebSession UserWithExpenses()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            foreach (var e in new[] { "2024-03-10 2 20 Lunch", "2024-03-12 3 700 Rent", "2024-07-01 2 35 Dinner", "2025-01-15 2 42 Lunch", "2025-02-20 3 710 Rent" })
            {
                // Fields are split on spaces, so a description must be one word.
                var f = e.Split(' ');
                web.Post("/Expenses/NewExpense", new Dictionary<string, string>
                {
                    { "ExpenseModel.Id", "0" }, { "ExpenseModel.ExpenseDate", f[0] }, { "ExpenseModel.CategoryID", f[1] },
                    { "ExpenseModel.Amount", f[2] }, { "ExpenseModel.Description", f[3] }
                }, out body);
            }
            return web;
        }

        [Fact]
        public void AveragesAndCategoryByMonthForAPickedYear()
        {
            var web = UserWithExpenses();
            string body;
            web.Get("/Statistics", out body);
            // A bare /Statistics redirects to the current year.
            Assert.Equal("/Statistics/Home?year=" + DateTime.Now.Year, web.Url);

            web.Get("/Statistics/Home?year=2024", out body);
            Assert.Contains("<option value=\"2024\" selected=selected>2024</option>", body);
            // 2024 totals 755 (20 + 700 + 35), and 755 / 365 rounds to 2.07.
            Assert.Contains("<tr><td>Average a day</td><td class=\"keep-right\">2.07</td></tr>", body);

            web.Get("/Statistics/NumericalStatistics?year=2024", out body);
            // Months run January to December, so Food shows 20.00 in the third column and 35.00 in
            // the seventh.
            Assert.Matches(@"<td>Food</td>\s*(<td class=""keep-right"">0.00</td>\s*){2}<td class=""keep-right"">20.00</td>\s*(<td class=""keep-right"">0.00</td>\s*){3}<td class=""keep-right"">35.00</td>", body);
            // March totals 720 (Food 20 + Rent 700), and April is 0.00.
            Assert.Matches(@"<th>Total</th>\s*(<th class=""keep-right"">0.00</th>\s*){2}<th class=""keep-right"">720.00</th>\s*<th class=""keep-right"">0.00</th>", body);
            web.Get("/Statistics/NumericalStatistics?year=2025", out body);
            Assert.Matches(@"<td>Food</td>\s*<td class=""keep-right"">42.00</td>", body);
        }

        [Fact]
        public void ADaysDetailsAndItsMonth()
        {
            var web = UserWithExpenses();
            string body;
            // The day is given as DateTime ticks.
            web.Get("/Statistics/ShowSpendDetails?ticks=" + new DateTime(2024, 3, 12).Ticks, out body);
            Assert.Contains("<tr><td>Rent</td><td class=\"keep-right\">700.00</td></tr>", body);
            // The month's calendar links every other day with spending, such as 10 March.
            Assert.Contains("<td class=\"spent\"><a href=\"/Statistics/ShowSpendDetails?ticks=" + new DateTime(2024, 3, 10).Ticks + "\">10</a></td>", body);
            Assert.Contains("<td class=\"spent selected\">", body);
            web.Get("/Statistics/ShowSpendDetails?ticks=" + new DateTime(2024, 3, 11).Ticks, out body);
            // 11 March has no expenses.
            Assert.Contains("Nothing was spent on this day.", body);
        }

        [Fact]
        public void ChartsAndTheirSeries()
        {
            var web = UserWithExpenses();
            string body;
            web.Get("/Statistics/GraphicalStatistics?year=2024", out body);
            Assert.Contains("<input type=\"checkbox\" value=\"1\" checked=checked  /> General", body);

            var chart = web.Json("POST", "/Statistics/GetSeriesData?categoryId=2&year=2024");
            var food = chart["chartSeries"][0];
            Assert.Equal("Food", food["label"]);
            // Data points are indexed from 0 by month, so [2] is March and [6] is July; element
            // [1] of each point is the amount.
            Assert.Equal(20m, Convert.ToDecimal(food["data"][2][1]));
            Assert.Equal(35m, Convert.ToDecimal(food["data"][6][1]));

            web.Get("/GraphicalStatistics", out body);
            // This controller also redirects to the current year.
            Assert.Equal("/GraphicalStatistics/DisplayGraphicalStats?year=" + DateTime.Now.Year, web.Url);
            Assert.Contains("<h2>Graphical statistics, " + DateTime.Now.Year + "</h2>", body);
            var older = web.Json("GET", "/GraphicalStatistics/GetSeriesData?categoryId=3&year=2025");
            // This answer nests its points under series.series, and February is point [1].
            Assert.Equal(710m, Convert.ToDecimal(older["series"]["series"]["data"][1][1]));
        }
    }
}
