using log4net;
using System;
using System.Collections.Generic;

namespace TORRADOR.Library.Email
{
    /// <summary>
    /// Passes one message to several emailers. Template and address queries must go to the
    /// individual emailers.
    /// </summary>
    public class HubEmailer : IEmailer
    {
        private IEnumerable<IEmailer> m_emailers;

        public IEnumerable<IEmailer> Emailers { get { return m_emailers; } } 

        public string EmailTemplatesLocation
        {
            get { throw new NotImplementedException("The HubEmailer does not implement this property. See implementations of the individual emailers configured to get the templates location."); }
        }

        public string SystemEmailAddress
        {
            get { throw new NotImplementedException("The HubEmailer does not implement this property. See implementations of the individual emails configured to get the system email addresses."); }
        }

        private ILog logger = LogManager.GetLogger(typeof(HubEmailer));

        public HubEmailer(IEnumerable<IEmailer> emailers)
        {
            // The sequence is stored, not copied, and is enumerated again on every send.
            m_emailers = emailers;
        }

        public bool SendMail(string toAddress, string subject, string message)
        {
            try
            {
                logger.Info("TORRADOR.Library.Email.HubEmailer.SendMail: Sending email");
                // Emailers are called in order. An exception stops the loop, so later emailers get
                // nothing. The inner return values are ignored, so an emailer returning false
                // still counts as success.
                foreach(var emailer in m_emailers)
                {
                    emailer.SendMail(toAddress, subject, message);
                }
            }
            catch(Exception e)
            {
                logger.Error("TORRADOR.Library.Email.HubEmailer.SendMail: Atleast one configured emailer failed.", e);
                return false;
            }

            return true;
        }

        public string GetTemplate(EmailTemplates emailType)
        {
            throw new NotImplementedException("The HubEmailer does not implement this property. See implementations of the individual emails configured to get an email template.");
        }
    }
}
