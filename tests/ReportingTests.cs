using System;
using System.Collections.Generic;
using Xunit;

namespace TORRADOR.Tests
{
    [Collection("Expenses database")]
    public class ReportingTests
    {
        /// <summary>
        /// Categories is left out when null, so the form selects none and the report is refused.
        /// </summary>
        private static Dictionary<string, string> Report(string from, string to, string categories, string type, string clubbed)
        {
            var form = new Dictionary<string, string> { { "FromDate", from }, { "ToDate", to }, { "Description", "" }, { "ReportType", type }, { "clubbedResult", clubbed } };
            if (categories != null)
                form["Categories"] = categories;
            return form;
        }

        /// <summary>
        /// isClubbed goes in as "True" or "False". The range is fixed to the one month the expenses
        /// below fill.
        /// </summary>
        private static string Data(string categories, bool clubbed, string description, int start = 0, int length = 10)
        {
            return string.Format("/Reporting/GetExpensesData?sEcho=2&iColumns=4&iSortingCols=1&iSortCol_0=0&sSortDir_0=asc&iDisplayStart={0}&iDisplayLength={1}" +
                "&fromDate=2024-05-01&toDate=2024-05-31&catID={2}&isClubbed={3}&description={4}", start, length, categories, clubbed, description);
        }

        [Fact]
        public void GenerateTabularAndGraphicalReports()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            // Fields are date, category, amount and description. The last expense falls outside
            // the month queried.
            foreach (var e in new[] { "2024-05-02 2 10 Lunch", "2024-05-03 3 600 Rent", "2024-05-03 2 12 Lunch out", "2024-05-20 2 5 Coffee", "2024-06-01 2 9 Lunch" })
            {
                // Splitting into at most four parts keeps spaces in the description, as in "Lunch
                // out".
                var f = e.Split(new[] { ' ' }, 4);
                web.Post("/Expenses/NewExpense", new Dictionary<string, string>
                {
                    { "ExpenseModel.Id", "0" }, { "ExpenseModel.ExpenseDate", f[0] }, { "ExpenseModel.CategoryID", f[1] },
                    { "ExpenseModel.Amount", f[2] }, { "ExpenseModel.Description", f[3] }
                }, out body);
            }

            web.Get("/Reporting", out body);
            Assert.Equal("/Reporting/GenerateReport", web.Url);
            Assert.Contains("<input type=\"checkbox\" name=\"Categories\" value=\"2\"  /> Food", body);

            // From is after To and no category is chosen, so both errors show.
            web.Post("/Reporting/GenerateReport", Report("2024-05-31", "2024-05-01", null, "0", "1"), out body);
            Assert.Contains("From date cannot be greater than To date", body);
            Assert.Contains("You must select atleast one category", body);

            web.Post("/Reporting/GenerateReport", Report("2024-05-01", "2024-05-31", "2,3", "0", "1"), out body);
            // Clubbed gives one table for all chosen categories; unclubbed gives one table per
            // category.
            Assert.Contains("reportTable('clubbedReport', '2,3', true", body);
            web.Post("/Reporting/GenerateReport", Report("2024-05-01", "2024-05-31", "2,3", "0", "0"), out body);
            Assert.Contains("reportTable('report2', '2', false", body);
            Assert.Contains("reportTable('report3', '3', false", body);

            var all = web.Json("GET", Data("2,3", true, ""));
            Assert.Equal("2", all["sEcho"]);
            // Four records: the expense outside the month is left out.
            Assert.Equal(4, all["iTotalRecords"]);
            // Clubbed rows carry four columns, with the category second; unclubbed rows below have
            // three.
            Assert.Equal(new object[] { "03 TORRADOR 2024", "Rent", "$600.00", "Rent" }, all["aaData"][1]);
            // Starting at row 3 with room for two leaves only the fourth record, Coffee.
            var page = web.Json("GET", Data("2,3", true, "", 3, 2));
            Assert.Equal(4, page["iTotalDisplayRecords"]);
            Assert.Equal("Coffee", Assert.Single(page["aaData"])[3]);
            // The description filter ignores case: "LUNCH" finds both lunches in category 2 within
            // the month.
            var lunches = web.Json("GET", Data("2", false, "LUNCH"));
            Assert.Equal(2, lunches["iTotalRecords"]);
            Assert.Equal(new object[] { "03 TORRADOR 2024", "$12.00", "Lunch out" }, lunches["aaData"][1]);

            web.Post("/Reporting/GenerateReport", Report("2024-05-01", "2024-05-31", "2", "1", "1"), out body);
            Assert.Contains("<div id=\"chart2\" class=\"chart\"></div>", body);
            var series = web.Json("GET", "/Reporting/GetSeriesData?categoryId=2&fromDate=2024-05-01&toDate=2024-05-31")["series"]["data"]["data"];
            // One point per day of the month, 31 in all. Index 2 is the third day, whose category
            // 2 total is 12 because Rent is category 3.
            Assert.Equal(31, series.Length);
            Assert.Equal(12m, Convert.ToDecimal(series[2][1]));
            // X values are milliseconds since the Unix epoch.
            Assert.Equal((decimal)(new DateTime(2024, 5, 3) - new DateTime(1970, 1, 1)).TotalMilliseconds, Convert.ToDecimal(series[2][0]));
        }
    }
}
