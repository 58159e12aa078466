using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using Xunit;

namespace TORRADOR.Tests
{
    [Collection("Expenses database")]
    public class RemindersTests
    {
        /// <summary>
        /// Moves to the first Sunday on or after a fixed future date: (7 - DayOfWeek) % 7 adds 2 on
        /// a Friday and 0 on a Sunday. Being in the future keeps added reminders valid.
        /// </summary>
        private static readonly DateTime Sunday = new DateTime(2030, 6, 2).AddDays((7 - (int)new DateTime(2030, 6, 2).DayOfWeek) % 7);

        private static Dictionary<string, string> Reminder(string userId, DateTime date, string description, string id = "0")
        {
            return new Dictionary<string, string>
            {
                { "Reminder.Id", id }, { "Reminder.UserId", userId }, { "Reminder.Date", date.ToString("yyyy-MM-dd") },
                { "Reminder.Description", description }, { "Reminder.SendEmail", "true" }
            };
        }

        /// <summary>
        /// The user id the Add page puts into its form.
        /// </summary>
        private static string UserId(WebSession web)
        {
            string body;
            web.Get("/Reminders/Add", out body);
            // Returns an empty string if the hidden field is missing.
            return Regex.Match(body, @"name=""Reminder.UserId"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
        }

        private static int Rows(string body)
        {
            // Each listed reminder has one delete link, so counting the links counts rows.
            return Regex.Matches(body, "javascript:confirmDelete").Count;
        }

        [Fact]
        public void AddAndViewByDayWeekAndMonth()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            string userId = UserId(web);

            web.Post("/Reminders/Add", Reminder(userId, DateTime.Today.AddDays(-1), ""), out body);
            Assert.Contains("Reminder date can not be in the past", body);
            Assert.Contains("Description can not be empty", body);
            // Days 1, 3, 6 and 7 after Sunday give one reminder in the first day view, three in
            // that week and four in the month.
            foreach (int day in new[] { 1, 3, 6, 7 })
                web.Post("/Reminders/Add", Reminder(userId, Sunday.AddDays(day), "Day " + day), out body);
            Assert.Contains("Reminder added successfully", body);

            // Mode 0 is a day, 1 a week and 2 a month. The ticks parameter picks the date shown.
            web.Get("/Reminders/Home?mode=0&ticks=" + Sunday.AddDays(1).Ticks, out body);
            Assert.Equal(1, Rows(body));
            web.Get("/Reminders/Home?mode=1&ticks=" + Sunday.AddDays(3).Ticks, out body);
            Assert.Equal(3, Rows(body));
            // Day 7 is the next Sunday, outside the week that holds day 3.
            Assert.DoesNotContain("Day 7", body);
            web.Get("/Reminders/Home?mode=2&ticks=" + Sunday.AddDays(3).Ticks, out body);
            Assert.Equal(4, Rows(body));

            // another user's choice of mode leaves this user's month as it is
            string other;
            WebApp.LoggedOnUser(out other).Get("/Reminders/Home?mode=0", out body);
            // Posting a date redirects to its ticks and keeps this user's last mode, 2, even after
            // another user chose 0.
            web.Post("/Reminders/Home", new Dictionary<string, string> { { "RemindersDate", Sunday.AddDays(7).ToString("yyyy-MM-dd") } }, out body);
            Assert.Contains("ticks=" + Sunday.AddDays(7).Ticks, web.Url);
            Assert.Contains("mode=2", web.Url);
        }

        [Fact]
        public void SendByMailAndItsFailure()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            string userId = UserId(web);
            web.Post("/Reminders/Add", Reminder(userId, Sunday, "Renew passport"), out body);
            web.Get("/Reminders/Home?mode=0&ticks=" + Sunday.Ticks, out body);
            // The reminder's id is taken from its send link in the day view.
            string id = Regex.Match(body, @"/Reminders/SendReminderEmail/(\d+)").Groups[1].Value;

            web.Get("/Reminders/SendReminderEmail/" + id, out body);
            Assert.Contains("Email sent successfully", body);
            // The sent mail shows the description in bold.
            Assert.Equal("Renew passport", WebApp.FromLastMail(name + "@localhost", @"<b>([^<]+)</b>"));

            using (var repo = new SqlRepository())
            {
                var user = repo.GetUser(name);
                // A malformed address makes sending fail, and the page reports the failure.
                user.Email = "not an address";
                repo.SaveUser(user);
            }
            web.Get("/Reminders/SendReminderEmail/" + id, out body);
            Assert.Contains("Email sending failed", body);
        }

        [Fact]
        public void SearchEditFromTheResultsAndDelete()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            string userId = UserId(web);
            web.Post("/Reminders/Add", Reminder(userId, Sunday, "Dentist"), out body);
            web.Post("/Reminders/Add", Reminder(userId, Sunday.AddDays(2), "Car service"), out body);

            web.Get("/Reminders/Search", out body);
            string query = string.Format("/Reminders/GetSearchResults?sEcho=1&iDisplayStart=0&iDisplayLength=10&iSortCol_0=0&sSortDir_0=asc&fromDate={0:yyyy-MM-dd}&toDate={1:yyyy-MM-dd}&description=",
                Sunday, Sunday.AddDays(6));
            Assert.Equal(2, web.Json("GET", query)["iTotalRecords"]);
            // One row, sorted on column 1 ascending: "Car service" comes before "Dentist".
            Assert.Equal("Car service", web.Json("GET", query.Replace("iDisplayLength=10&iSortCol_0=0", "iDisplayLength=1&iSortCol_0=1"))["aaData"][0][1]);
            using (var repo = new SqlRepository())
            {
                repo.SetRepositoryUser(name);
                // Dentist is the only reminder on Sunday.
                var dentist = repo.GetReminders(Sunday).Single();
                dentist.Description = "<b>Dentist</b>";
                repo.SaveReminder(dentist);
            }
            // the cell holds the text "&lt;b&gt;...", which the session decodes; a raw tag would come as "\u003cb\u003e..."
            web.Get(query + "Dentist", out body);
            Assert.Contains("\"<b>Dentist</b>\"", body);
            var car = web.Json("GET", query + "Car")["aaData"][0];
            // For reminders the edit link sits in column 2.
            string link = Regex.Match((string)car[2], "href='(/Reminders/Edit/[^']+)'").Groups[1].Value;
            string id = Regex.Match(link, @"Edit/(\d+)").Groups[1].Value;

            web.Get(link, out body);
            var form = Reminder(userId, Sunday.AddDays(2), "Car service booked", id);
            form["SearchModelId"] = Regex.Match(link, "sModelId=(.+)$").Groups[1].Value;
            web.Post("/Reminders/Edit", form, out body);
            Assert.Contains("Reminder edited successfully", body);
            Assert.Contains("<h2>Search reminders</h2>", body);
            Assert.Equal("Car service booked", web.Json("GET", query + "Car")["aaData"][0][1]);
            // An unknown search model id still lets the edit save.
            form["SearchModelId"] = Guid.NewGuid().ToString();
            web.Post("/Reminders/Edit", form, out body);
            Assert.Contains("Reminder edited successfully", body);

            web.Get("/Reminders/ConfirmDelete/" + id, out body);
            Assert.Contains("Delete the reminder 'Car service booked'", body);
            Assert.Equal(true, web.Json("POST", "/Reminders/Delete/" + id)["Success"]);
            // Only the dentist reminder is left in the window.
            Assert.Equal(1, web.Json("GET", query)["iTotalRecords"]);
        }
    }
}
