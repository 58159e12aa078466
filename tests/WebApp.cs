using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// The running web app, set up once per run through its setup page's JSON actions, and the
    /// mails its SMTP sink received.
    /// </summary>
    public static class WebApp
    {
        public const string Setup = "server=127.0.0.1&username=sa&password=test";

        private static readonly Lazy<string> s_setUp = new Lazy<string>(() =>
        {
            var web = new WebSession();
            var log = new List<string>();
            string body;
            web.Get("/Setup/CheckConnectivity?" + Setup, out body);
            log.Add(body);
            // another visitor's failed check answers false and leaves this setup's server as it is
            new WebSession().Get("/Setup/CheckConnectivity?server=127.0.0.1,1&username=sa&password=test", out body);
            log.Add(body);
            web.Get("/Setup/FindDatabases?" + Setup, out body);
            log.Add(body);
            foreach (var script in Directory.GetFiles(Path.Combine(Repo.Root, "007_TORRADOR/Etc/SqlDB"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                web.Get("/Setup/RunScript?scriptName=" + Path.GetFileNameWithoutExtension(script), out body);
                log.Add(body);
            }
            web.Get("/Setup/SetupComplete?" + Setup, out body);
            log.Add(body);
            return string.Join("\n", log);
        });

        /// <summary>
        /// Runs the setup once; answers what each JSON action answered.
        /// </summary>
        public static string EnsureSetUp()
        {
            return s_setUp.Value;
        }

        /// <summary>
        /// The first match of pattern in the last mail the SMTP sink received for the address.
        /// </summary>
        public static string FromLastMail(string address, string pattern)
        {
            string sink = File.ReadAllText(Path.Combine(Repo.Root, ".run/smtp.log"));
            int start = sink.LastIndexOf("To: " + address + "'", StringComparison.Ordinal);
            Assert.True(start >= 0, "no mail to " + address);
            return Regex.Match(sink.Substring(start), pattern).Groups[1].Value;
        }

        /// <summary>
        /// Registers, verifies and logs on a new user; answers the session and the username.
        /// </summary>
        public static WebSession LoggedOnUser(out string username)
        {
            EnsureSetUp();
            username = "w" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var web = new WebSession();
            string body;
            web.Post("/Account/Register", Registration(username, username + "@localhost"), out body);
            string code = FromLastMail(username + "@localhost", @"code=([0-9a-f\-]+)");
            web.Post("/Account/Verify", new Dictionary<string, string> { { "VerificationCode", code }, { "Password", "secret1" } }, out body);
            web.Post("/Account/Logon", new Dictionary<string, string> { { "Username", username }, { "Password", "secret1" } }, out body);
            return web;
        }

        public static Dictionary<string, string> Registration(string username, string email, string captcha = "human")
        {
            return new Dictionary<string, string>
            {
                { "FullName", "Full " + username }, { "Username", username }, { "Password", "secret1" }, { "ConfirmPassword", "secret1" },
                { "Email", email }, { "SecretQuestion", "Pet?" }, { "SecretAnswer", "Rex" }, { "recaptcha_response_field", captcha }
            };
        }
    }
}
