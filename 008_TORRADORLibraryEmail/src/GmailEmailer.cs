/*
 * Sends mail through the Gmail SMTP server on port 587 over SSL, authenticating with the username
 * and password given at construction, and uses the username as the sender address. Each send
 * builds a fresh message and client, writes the message to the HTML log only after delivery
 * succeeds, and turns any failure into a logged false. Templates are read from disk as in the
 * file-based emailer.
 */
using log4net;
using TORRADOR.Library.Test.Attributes;
using System;
using System.Net;
using System.Net.Mail;

namespace TORRADOR.Library.Email
{
    public class GmailEmailer : EmailerBase, IEmailer
    {
        public string Username { get; private set; }

        public string Password { get; private set; }

        private string m_emailTemplatesLocation;

        private string m_sysEmail;

        public GmailEmailer(string username, string password, string logDirectory, string emailTemplatesLoc) : base(logDirectory, "Gmail Emailer (TORRADOR.Library.Email.GmailEmailer)")
        {
            Username = username;
            Password = password;

            // The login name doubles as the From address; if it is not a valid address,
            // MailAddress throws in SendMail and the send returns false.
            m_sysEmail = username;

            m_emailTemplatesLocation = emailTemplatesLoc.EndsWith("\\") ? emailTemplatesLoc.Substring(0, emailTemplatesLoc.Length - 1) : emailTemplatesLoc;
            m_emailTemplatesLocation = System.IO.Path.GetFullPath(m_emailTemplatesLocation);
        }

        public string EmailTemplatesLocation { get { return m_emailTemplatesLocation; } } 

        public string SystemEmailAddress { get { return m_sysEmail; } }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool SendMail(string toAddress, string subject, string message)
        {
            try
            {
                NetworkCredential basicCredential = new NetworkCredential(Username, Password);

                // Both objects are disposed on leaving the block, so each call opens and closes
                // its own connection.
                using (MailMessage msg = new MailMessage())
                using (SmtpClient client = new SmtpClient("smtp.gmail.com", 587)) //smtp.gmail.com, 587
                {
                    msg.From = new MailAddress(m_sysEmail);
                    msg.To.Add(new MailAddress(toAddress));
                    msg.Subject = subject;
                    msg.Body = message;
                    // The body is sent as HTML, unlike the plain-text message built by the file
                    // emailer.
                    msg.IsBodyHtml = true;

                    client.EnableSsl = true;
                    client.Credentials = basicCredential;

                    client.Send(msg);

                    base.WriteMessageToLog(msg);
                }
            }
            catch(Exception e)
            {
                log.Error("TORRADOR.Library.Email.GmailEmailer.SendMail: Unable to send email to user " + toAddress, e);
                return false;
            }

            return true;
        }

        public string GetTemplate(EmailTemplates emailType)
        {
            var templatePath = string.Format("{0}\\{1}.format", EmailTemplatesLocation, emailType.ToString().ToLower());
            var template = System.IO.File.ReadAllText(templatePath);
            return template;
        }
		
		private static readonly ILog log = LogManager.GetLogger(typeof(GmailEmailer));
    }
}
