/*
 * Holds mutable settings for Emailer behind the read-only IEmailerSettings interface. Unset
 * strings stay null and SmtpPort stays 0.
 */
namespace TORRADOR.Library.Email
{
    public class EmailerSettings : IEmailerSettings
    {
        /// <summary>
        /// Passed to EmailerBase as its log directory.
        /// </summary>
        private string _logDirectory;
        public string LogDirectory
        {
            get { return _logDirectory; }
            set { _logDirectory = value; }
        }

        /// <summary>
        /// Emailer joins this path with a backslash and the lowercased template name.
        /// </summary>
        private string _templatesLocation;
        public string TemplatesLocation
        {
            get { return _templatesLocation; }
            set { _templatesLocation = value; }
        }

        /// <summary>
        /// Used as the display name of the sender address.
        /// </summary>
        private string _webmaster;
        public string Webmaster
        {
            get { return _webmaster; }
            set { _webmaster = value; }
        }

        /// <summary>
        /// Used as the From address and also as the Bcc copy of each sent message.
        /// </summary>
        private string _systemEmail;
        public string SystemEmail
        {
            get { return _systemEmail; }
            set { _systemEmail = value; }
        }

        /// <summary>
        /// Together with SmtpPassword, this is wrapped in a NetworkCredential once, when Emailer is
        /// constructed.
        /// </summary>
        private string _smtpUsername;
        public string SmtpUsername
        {
            get { return _smtpUsername; }
            set { _smtpUsername = value; }
        }

        private string _smtpPassword;
        public string SmtpPassword
        {
            get { return _smtpPassword; }
            set { _smtpPassword = value; }
        }

        /// <summary>
        /// Read only when Emailer is constructed, together with SmtpPort, to create its SmtpClient.
        /// </summary>
        private string _smtpHost;
        public string SmtpHost
        {
            get { return _smtpHost; }
            set { _smtpHost = value; }
        }

        private int _smtpPort;
        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }
    }
}
