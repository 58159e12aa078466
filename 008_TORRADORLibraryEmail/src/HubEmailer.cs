/*
 * Fans a single send out to a set of emailers so one call can, for example, both deliver and file
 * a message. Only SendMail is supported; the template and address members throw
 * NotImplementedException, so callers needing them must use an individual emailer.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace TORRADOR.Library.Email
{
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
            // The sequence is stored as given, not copied, and is enumerated afresh on every send.
            m_emailers = emailers;
        }

        public bool SendMail(string toAddress, string subject, string message)
        {
            bool sent = true;
            try
            {
                logger.Info("TORRADOR.Library.Email.HubEmailer.SendMail: Sending email");
                // Emailers are called in order. An exception stops the loop, so later emailers get
                // nothing. An emailer returning false makes the whole send false, and the later
                // emailers are still called.
                foreach(var emailer in m_emailers)
                {
                    // The call comes before && so it runs even after an earlier failure; results
                    // true, false, true leave sent false, and an empty set returns true.
                    sent = emailer.SendMail(toAddress, subject, message) && sent;
                }
            }
            catch(Exception e)
            {
                logger.Error("TORRADOR.Library.Email.HubEmailer.SendMail: Atleast one configured emailer failed.", e);
                // Any exception returns false, even if earlier emailers already sent.
                return false;
            }

            return sent;
        }

        public string GetTemplate(EmailTemplates emailType)
        {
            throw new NotImplementedException("The HubEmailer does not implement this property. See implementations of the individual emails configured to get an email template.");
        }
    }
}
