/*
 * Stands in for real delivery by writing each message to the log directory as HTML, and loads
 * templates from a folder on disk.
 */
using System.Net.Mail;

namespace TORRADOR.Library.Email
{
    public class FileEmailer : EmailerBase, IEmailer
    {
        private string m_emailTemplatesLocation;

        private string m_sysEmail;

        public FileEmailer(string logDirectory, string emailTemplatesLoc, string sysEmail) : base(logDirectory, "File Emailer (TORRADOR.Library.Email.FileEmailer)")
        {
            m_sysEmail = sysEmail;
            // Drops one trailing backslash so the template path joins with a single separator,
            // e.g. templates\ becomes templates.
            m_emailTemplatesLocation = emailTemplatesLoc.EndsWith("\\") ? emailTemplatesLoc.Substring(0, emailTemplatesLoc.Length - 1) : emailTemplatesLoc;
            m_emailTemplatesLocation = System.IO.Path.GetFullPath(m_emailTemplatesLocation);
        }

        public string EmailTemplatesLocation { get { return m_emailTemplatesLocation; } }

        public string SystemEmailAddress { get { return m_sysEmail; } }


        public bool SendMail(string toAddress, string subject, string message)
        {
            var msg = new MailMessage(m_sysEmail, toAddress, subject, message);
            base.WriteMessageToLog(msg);

            // Returns true unless building the message throws, for example on a malformed address;
            // logging errors are already caught.
            return true;
        }

        public string GetTemplate(EmailTemplates emailType)
        {
            // RESET_PASSWORD under C:\templates reads C:\templates\reset_password.format; a
            // missing file throws to the caller.
            var templatePath = string.Format("{0}\\{1}.format", EmailTemplatesLocation, emailType.ToString().ToLower());
            var template = System.IO.File.ReadAllText(templatePath);
            return template;
        }

    }
}
