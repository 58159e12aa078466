using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time, so they never touch the shared database at
    /// the same moment.
    /// </summary>
    [Collection("Expenses database")]
    public class AccountTests
    {
        [Fact]
        public void SetupCreatesTheDatabaseAndGoesPastSetup()
        {
            var web = new WebSession();
            string body;
            Assert.Equal(200, web.Get("/Setup/SetupDatabase", out body));
            // The setup page must list these three scripts in this order.
            Assert.Contains("'1dbDrop','2dbMaster','aCreate'", body);

            string answers = WebApp.EnsureSetUp();
            Assert.StartsWith("true\nfalse\n{\"message\":", answers);
            // No setup step may report a failure, and the last one must report success.
            Assert.DoesNotContain("\"success\":false", answers);
            Assert.EndsWith("{\"success\":true}", answers);

            // once set up, setup's actions change nothing
            web.Get("/Setup/CheckConnectivity?" + WebApp.Setup, out body);
            // Once setup is done, running a script is refused.
            web.Get("/Setup/RunScript?scriptName=1dbDrop", out body);
            Assert.Contains("\"success\":false", body);
            web.Get("/Setup/SetupComplete?server=elsewhere&username=sa&password=test", out body);
            Assert.Equal("{\"success\":false}", body);
            // Web.config still names the first server, so the refused SetupComplete wrote nothing.
            Assert.Contains("Data Source=127.0.0.1;", File.ReadAllText(Path.Combine(Repo.Root, "007_TORRADOR/Web.config")));

            web.Get("/Setup", out body);
            // After setup, /Setup ends on the logon page with NewExpense as the return URL.
            Assert.Equal("/Account/Logon?ReturnUrl=%2fExpenses%2fNewExpense", web.Url);
            Assert.DoesNotContain("has no database yet", body);
        }

        [Fact]
        public void RegisterVerifyLogOnAndOff()
        {
            WebApp.EnsureSetUp();
            // A random 10-character hex suffix keeps the username and email unused in a database
            // that outlives test runs.
            string name = "r" + Guid.NewGuid().ToString("N").Substring(0, 10), email = name + "@localhost";
            var web = new WebSession();
            string body;

            web.Post("/Account/Register", WebApp.Registration(name, email), out body);
            Assert.Equal("/Account/RegistrationSuccess", web.Url);
            // Logging on before verification is refused.
            web.Post("/Account/Logon", WebSession.Form("Username", name, "Password", "secret1"), out body);
            Assert.Contains("This account has not been verified yet", body);

            // The code is taken from the link in the last mail; the pattern allows hex digits and
            // hyphens, as in a Guid.
            string code = WebApp.FromLastMail(email, @"href=""http://127.0.0.1:8080/Account/Verify\?code=([0-9a-f\-]+)""");
            web.Get("/Account/Verify?code=" + code, out body);
            Assert.Contains("Verify your account", body);
            // A wrong password is refused, and the code stays usable for the next attempt.
            web.Post("/Account/Verify", WebSession.Form("VerificationCode", code, "Password", "wrong"), out body);
            Assert.Contains("Unable to verify your account", body);
            web.Post("/Account/Verify", WebSession.Form("VerificationCode", code, "Password", "secret1"), out body);
            Assert.Contains("Welcome, Full " + name, body);
            // Visiting the link again after verification only reports that the account is already
            // verified.
            web.Get("/Account/Verify?code=" + code, out body);
            Assert.Contains("This account is already verified", body);

            web.Post("/Account/Logon", WebSession.Form("Username", name, "Password", "secret1"), out body);
            Assert.Equal("/Expenses/NewExpense", web.Url);
            web.Get("/About", out body);
            Assert.Contains(name + " | ", body);

            web.Get("/Account/LogOff", out body);
            Assert.Equal("/Account/Logon", web.Url);
            Assert.Contains("Logged out of ExpenseLogger", body);
        }

        [Fact]
        public void RegisterRefusals()
        {
            WebApp.EnsureSetUp();
            string name = "d" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var web = new WebSession();
            string body;
            // This first registration succeeds, so the next two collide on the username and then
            // on the email.
            web.Post("/Account/Register", WebApp.Registration(name, name + "@localhost"), out body);

            web.Post("/Account/Register", WebApp.Registration(name, "other" + name + "@localhost"), out body);
            Assert.Contains("Username already exists", body);
            web.Post("/Account/Register", WebApp.Registration("x" + name, name + "@localhost"), out body);
            Assert.Contains("Email address already exists", body);
            // An empty third argument must give the captcha error and keep the user on the
            // Register page.
            web.Post("/Account/Register", WebApp.Registration("y" + name, "y" + name + "@localhost", ""), out body);
            Assert.Contains("The captcha answer was wrong", body);
            Assert.Equal("/Account/Register", web.Url);
        }

        [Fact]
        public void VerificationCodeRefusals()
        {
            WebApp.EnsureSetUp();
            var web = new WebSession();
            string body;
            web.Get("/Account/Verify?code=not-a-code", out body);
            Assert.Contains("Invalid verification code", body);
            // A well-formed Guid that matches no account gets the same message as a malformed
            // code.
            web.Get("/Account/Verify?code=" + Guid.NewGuid(), out body);
            Assert.Contains("Invalid verification code", body);
        }

        [Fact]
        public void RecoverThePasswordAndLogOnWithTheNewOne()
        {
            string name;
            var web = WebApp.LoggedOnUser(out name);
            string body;
            web.Get("/Account/LogOff", out body);

            web.Get("/Account/RetrieveSecretQuestion?username=" + name, out body);
            // The user from LoggedOnUser has the question "Pet?" with the answer "Rex".
            Assert.Equal("Pet?", body);
            web.Post("/Account/RetrievePassword", WebSession.Form("Username", name, "SecretAnswer", "Cat"), out body);
            Assert.Contains("That is not the answer to your secret question", body);
            web.Post("/Account/RetrievePassword", WebSession.Form("Username", name, "SecretAnswer", "Rex"), out body);
            Assert.Contains("A new password is on its way", body);

            string password = WebApp.FromLastMail(name + "@localhost", @"new password is: <b>(\w+)</b>");
            // The mailed password is 8 word characters and must work for logging on.
            Assert.Equal(8, password.Length);
            web.Post("/Account/Logon", WebSession.Form("Username", name, "Password", password), out body);
            Assert.Equal("/Expenses/NewExpense", web.Url);
        }
    }
}
