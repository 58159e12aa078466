using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, since they share the one database.
    /// </summary>
    [Collection("Expenses database")]
    public class OptionsTests
    {
        /// <summary>
        /// The description goes into the pattern unescaped, so it must hold no regex
        /// metacharacters. Returns an empty string when no row matches.
        /// </summary>
        private static string CategoryId(string body, string description)
        {
            return Regex.Match(body, @"<td>" + description + @"</td>\s*<td>\s*<a href=""/Options/EditCategory\?categoryId=(\d+)""").Groups[1].Value;
        }

        [Fact]
        public void CategoriesAddRenameDeleteAndTheirRefusals()
        {
            string name;
            // Each category name carries this user's name, so the pattern finds this user's row
            // and not a row from another test.
            var web = WebApp.LoggedOnUser(out name);
            string body;

            // An empty name is refused and the form is shown again with the message.
            web.Post("/Options/AddCategory", WebSession.Form("Category.Description", ""), out body);
            Assert.Contains("Category name cannot be empty", body);
            web.Post("/Options/AddCategory", WebSession.Form("Category.Description", "Books " + name), out body);
            // A successful add redirects to the site options page, which lists the new category.
            Assert.Equal("/Options/SiteOptions", web.Url);
            string books = CategoryId(body, "Books " + name);

            web.Get("/Options/EditCategory?categoryId=" + books, out body);
            Assert.Contains("name=\"EditingCategory\" type=\"text\" value=\"Books " + name + "\"", body);
            web.Post("/Options/EditCategory", WebSession.Form("EditingCategoryId", books, "EditingCategory", "Novels " + name), out body);
            Assert.Contains("Category 'Books " + name + "' successfully renamed to 'Novels " + name + "'", body);

            web.Post("/Options/AddCategory", WebSession.Form("Category.Description", "Used " + name), out body);
            string used = CategoryId(body, "Used " + name);
            // An expense linked to "Used" is what blocks the delete below.
            web.Post("/Expenses/NewExpense", WebSession.Form("ExpenseModel.Id", "0", "ExpenseModel.ExpenseDate", "2024-01-02", "ExpenseModel.CategoryID", used,
                "ExpenseModel.Amount", "3", "ExpenseModel.Description", "Pen"), out body);
            web.Get("/Options/DeleteCategory?categoryId=" + used, out body);
            Assert.Contains("Delete 'Used " + name + "'?", body);
            web.Post("/Options/DeleteCategory", WebSession.Form("DeleteCategoryId", used), out body);
            Assert.Contains("Unable to delete category 'Used " + name + "' since it has expenses linked to it", body);
            // The database refuses to delete a user's default category, and logging on still finds it.
            Assert.Equal(true, web.Json("POST", "/Options/SaveDefaultCategoryPreference?category=Novels " + name));
            web.Post("/Options/DeleteCategory", WebSession.Form("DeleteCategoryId", books), out body);
            Assert.Contains("Unable to delete category. Error occurred", body);
            web.Get("/Account/LogOff", out body);
            web.Post("/Account/Logon", WebSession.Form("Username", name, "Password", "secret1"), out body);
            Assert.Contains("<option selected=\"selected\" value=\"" + books + "\">Novels " + name + "</option>", body);
            // Moving the default to Travel frees Novels, so the same delete now succeeds.
            Assert.Equal(true, web.Json("POST", "/Options/SaveDefaultCategoryPreference?category=Travel"));
            web.Post("/Options/DeleteCategory", WebSession.Form("DeleteCategoryId", books), out body);
            Assert.Contains("Category 'Novels " + name + "' deleted successfully", body);
            Assert.DoesNotContain("<td>Novels " + name + "</td>", body);

            // Category 1 is one this user may not edit or delete, so both posts are refused.
            web.Post("/Options/EditCategory", WebSession.Form("EditingCategoryId", "1", "EditingCategory", "Mine"), out body);
            Assert.Contains("You are not authorized to edit this category", body);
            web.Post("/Options/DeleteCategory", WebSession.Form("DeleteCategoryId", "1"), out body);
            Assert.Contains("You are not authorized to delete this category", body);
        }

        [Fact]
        public void DefaultCategoryAndDatabasePanel()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            web.Get("/Options", out body);
            Assert.Contains("<tr><td>Server type</td><td>Microsoft SQL Server 2008 R2</td></tr>", body);
            Assert.Contains("<tr><td>Database</td><td>Expenses</td></tr>", body);

            // Travel is value 4 in the category list, and NewExpense preselects the saved default.
            Assert.Equal(true, web.Json("POST", "/Options/SaveDefaultCategoryPreference?category=Travel"));
            web.Get("/Expenses/NewExpense", out body);
            Assert.Contains("<option selected=\"selected\" value=\"4\">Travel</option>", body);
        }

        [Fact]
        public void UpdateProfileRulesAndNewPassword()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            web.Get("/Options/UpdateProfile", out body);
            Assert.Contains("value=\"Full " + name + "\"", body);

            // Every field is invalid at once, so all four messages show together; "abc" is under
            // six characters and a single space counts as no name.
            web.Post("/Options/UpdateProfile", WebSession.Form("User.Name", " ", "User.Password", "abc", "User.SecretQuestion", "", "User.SecretAnswer", "", "DefaultCategory", "2"), out body);
            Assert.Contains("Password must be atleast 6 characters", body);
            Assert.Contains("Surely you must have a full name", body);
            Assert.Contains("Secret Question cannot be empty", body);
            Assert.Contains("The whole point of the secret question is that it have an answer", body);

            // DefaultCategory 2 is Food, which the log-on page below must preselect.
            web.Post("/Options/UpdateProfile", WebSession.Form("User.Name", "Renamed", "User.Password", "newsecret", "User.SecretQuestion", "Car?", "User.SecretAnswer", "Red", "DefaultCategory", "2"), out body);
            Assert.Contains("Your profile is updated", body);
            web.Get("/Account/LogOff", out body);
            web.Post("/Account/Logon", WebSession.Form("Username", name, "Password", "newsecret"), out body);
            // A log-on with the new password lands on the new expense page.
            Assert.Equal("/Expenses/NewExpense", web.Url);
            Assert.Contains("<option selected=\"selected\" value=\"2\">Food</option>", body);
            // This action returns the bare question text as the body.
            web.Get("/Account/RetrieveSecretQuestion?username=" + name, out body);
            Assert.Equal("Car?", body);
        }
    }
}
