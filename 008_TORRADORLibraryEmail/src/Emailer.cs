/*
 * Sends HTML mail through one SMTP client that is built from IEmailerSettings at construction and
 * reused for every send, and loads text templates from disk. SendMail builds the message, logs it
 * through EmailerBase, then hands it to TrySendEmail, which turns SMTP exceptions into a false
 * result. SendMail in turn turns that false into a thrown exception.
 */
using TORRADOR.Library.Test.Attributes;
using System;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace TORRADOR.Library.Email
{
    public class Emailer : EmailerBase, IEmailer
    {
        readonly SmtpClient m_smtpClient;
        readonly IEmailerSettings m_settings;
        readonly NetworkCredential m_credentials;

        /// <summary>
        /// Host, port and credentials are read once here, so later changes to these settings are
        /// not seen. TemplatesLocation, SystemEmail and Webmaster are read from the settings on
        /// each use.
        /// </summary>
        public Emailer (IEmailerSettings settings) : base(settings.LogDirectory, "Emailer (" + typeof(Emailer).FullName + ")")
        {
            m_smtpClient = new SmtpClient(settings.SmtpHost, settings.SmtpPort);
            m_settings = settings;
            m_credentials = new NetworkCredential(settings.SmtpUsername, settings.SmtpPassword);

        }

        public string EmailTemplatesLocation { get { return m_settings.TemplatesLocation; } }

        public string SystemEmailAddress { get { return m_settings.SystemEmail; } }

        /// <summary>
        /// SendMail returns true or throws and never returns false. The message is disposed on both
        /// paths.
        /// </summary>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool SendMail(string toAddress, string subject, string message)
        {
            MailMessage m = new MailMessage
            {
                From = new MailAddress(m_settings.SystemEmail, m_settings.Webmaster)
            };

            // Copying the From address in Bcc puts a copy of each outgoing message in the system
            // mailbox.
            m.Bcc.Add(m.From);
            m.To.Add(new MailAddress(toAddress));
            m.Subject = subject;
            m.Body = message;
            m.IsBodyHtml = true;

            m_smtpClient.Credentials = m_credentials;

            WriteMessageToLog(m);

            // TrySendEmail secures the connection with SSL before the credentials and the message go.
            if (!TrySendEmail(m))
            {
                log.Error("TORRADOR.Library.Email.Emailer.SendMail: Unable to send email to " + toAddress);
                // The message is disposed here because the throw skips the Dispose call further
                // down.
                m.Dispose();
                throw new Exception("TORRADOR.Library.Email.Emailer.SendMail: Unable to send email to " + toAddress);
            }

            m.Dispose();

            return true;
        }

        /// <summary>
        /// EnableSsl is set on the shared client on every call, so each send uses the flag passed
        /// in, which defaults to true.
        /// </summary>
        private bool TrySendEmail(MailMessage msg, bool enableSsl = true)
        {
            try
            {
                m_smtpClient.EnableSsl = enableSsl;
                m_smtpClient.Send(msg);
                log.Info("TORRADOR.Library.Email.Emailer.TrySendEmail: Mail sent successfully");
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Email.Emailer.TrySendEmail: Email sending failed", ex);
                return false;
            }
            return true;
        }

        public string GetTemplate(EmailTemplates emailType)
        {
            // For example, a TemplatesLocation of C:\tpl and a member named Reset give
            // C:\tpl\reset.format. A missing file makes File.ReadAllText throw.
            string path = string.Format("{0}\\{1}.format", m_settings.TemplatesLocation, emailType.ToString().ToLower());
            string template = File.ReadAllText(path);

            return template;
        }

        static readonly log4net.ILog log = log4net.LogManager.GetLogger (typeof (Emailer));
    }
}
