using System;
using System.Collections.Generic;
using System.IO;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using TORRADOR.Library.Email;
using TORRADOR.Library.Email.CastleIOC;
using Xunit;

namespace TORRADOR.Tests
{
    public class LibraryEmailTests
    {
        /// <summary>
        /// Fail throws before anything is recorded; Refuse records the message and then returns
        /// false.
        /// </summary>
        private class RecordingEmailer : IEmailer
        {
            public readonly List<string> Sent = new List<string>();
            public bool Fail { get; set; }
            public bool Refuse { get; set; }
            public string EmailTemplatesLocation { get { return null; } }
            public string SystemEmailAddress { get { return null; } }
            public string GetTemplate(EmailTemplates emailType) { return null; }

            public bool SendMail(string toAddress, string subject, string message)
            {
                if (Fail) throw new InvalidOperationException("down");
                Sent.Add(toAddress + ":" + subject);
                return !Refuse;
            }
        }

        private static EmailerSettings Settings(string logDir, int port)
        {
            return new EmailerSettings
            {
                LogDirectory = logDir,
                TemplatesLocation = logDir,
                Webmaster = "Webmaster",
                SystemEmail = "system@localhost",
                SmtpHost = "localhost",
                SmtpPort = port
            };
        }

        [Fact]
        public void FileEmailerWritesTheMessageAndReadsTemplates()
        {
            var logDir = Repo.TempDir();
            var templates = Repo.TempDir();
            // VERIFY_USER reads the template from verify_user.format in the templates location.
            File.WriteAllText(Path.Combine(templates, "verify_user.format"), "Hello {0}");
            var emailer = new FileEmailer(logDir, templates + "\\", "system@localhost");

            Assert.True(emailer.SendMail("user@localhost", "Subject line", "Body text"));

            // Each message goes to its own Email_*.html file in the log directory.
            var written = File.ReadAllText(Assert.Single(Directory.GetFiles(logDir, "Email_*.html")));
            Assert.Contains("user@localhost", written);
            Assert.Contains("Body text", written);
            Assert.Equal("Hello {0}", emailer.GetTemplate(EmailTemplates.VERIFY_USER));
        }

        [Fact]
        public void EmailerSendsThroughSmtpOverTls()
        {
            // the web app's SMTP sink, which takes mail only after STARTTLS
            var address = Guid.NewGuid().ToString("N") + "@localhost";
            var emailer = new Emailer(Settings(Repo.TempDir(), 2525));

            Assert.True(emailer.SendMail(address, "Greetings", "<b>Hi</b>"));

            Assert.Equal("Greetings", WebApp.FromLastMail(address, @"Subject: (\w+)"));
        }

        [Fact]
        public void EmailerThrowsWhenTheSendFails()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves nothing
            // listening there, so the connection is refused.
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            var port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            var emailer = new Emailer(Settings(Repo.TempDir(), port));

            // Assert.Throws matches the exact type, so the emailer must throw Exception itself,
            // not a subclass.
            Assert.Throws<Exception>(() => emailer.SendMail("user@localhost", "s", "m"));
        }

        [Fact]
        public void HubEmailerForwardsToEveryEmailerAndReportsAFailure()
        {
            var first = new RecordingEmailer();
            var second = new RecordingEmailer();
            var hub = new HubEmailer(new IEmailer[] { first, second });

            Assert.True(hub.SendMail("a@localhost", "s", "m"));
            Assert.Single(first.Sent);
            Assert.Single(second.Sent);

            second.Refuse = true;
            // The hub still sends to every emailer after one refuses, as the second's count of 2
            // shows, and reports false.
            Assert.False(hub.SendMail("a@localhost", "s", "m"));
            Assert.Equal(2, second.Sent.Count);

            second.Fail = true;
            // An emailer that throws is reported as false; the exception does not reach the
            // caller.
            Assert.False(hub.SendMail("a@localhost", "s", "m"));
        }

        [Fact]
        public void HandlerSelectorPrefersTheHub()
        {
            // Windsor resolves the first registration by default, so only the selector makes the
            // hub win over FileEmailer.
            var container = new WindsorContainer();
            container.Kernel.AddHandlerSelector(new EmailerHandlerSelector());
            container.Register(
                Component.For<IEmailer>().ImplementedBy<FileEmailer>()
                    .DependsOn(Dependency.OnValue("logDirectory", Repo.TempDir()), Dependency.OnValue("emailTemplatesLoc", Repo.TempDir()), Dependency.OnValue("sysEmail", "s@localhost")),
                Component.For<IEmailer>().ImplementedBy<HubEmailer>()
                    .DependsOn(Dependency.OnValue("emailers", new IEmailer[] { new RecordingEmailer() })));

            Assert.IsType<HubEmailer>(container.Resolve<IEmailer>());
        }
    }
}
