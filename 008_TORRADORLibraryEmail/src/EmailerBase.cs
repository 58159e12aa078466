/*
 * Provides shared setup and audit logging for emailers: the constructor resolves and creates a log
 * directory, and WriteMessageToLog renders a message as a small HTML table and saves it there.
 * Derived emailers call WriteMessageToLog after building or sending a message, so every handled
 * message leaves a file behind.
 */
using log4net;
using TORRADOR.Library.Test.Attributes;
using System;
using System.Linq;
using System.Net.Mail;

namespace TORRADOR.Library.Email
{
    public abstract class EmailerBase
    {
        protected string LogDirectory { get; private set; }

        private string m_implementerName;

        public EmailerBase(string logDirectory, string implementerName)
        {
            // GetFullPath resolves a relative path against the process's current directory; the
            // folder is created here so later writes need no existence check.
            LogDirectory = System.IO.Path.GetFullPath(logDirectory);
            if (!System.IO.Directory.Exists(LogDirectory))
                System.IO.Directory.CreateDirectory(LogDirectory);

            m_implementerName = implementerName;
        }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        protected virtual void WriteMessageToLog(MailMessage msg)
        {
            var content = "";

            content += "<html><body bgcolor='#e1e1e1'>";
            content += "<table border='1' style='font: 10pt Arial'>";

            content += "<tr>";
            content += string.Format("<td>Emailer Source</td><td>{0}</td>", m_implementerName);
            content += "</tr>";

            content += "<tr>";
            content += string.Format("<td>From</td><td>{0}</td>", msg.From);
            content += "</tr>";

            content += "<tr>";
            // Recipients are joined by commas using addresses only, so display names are dropped.
            content += string.Format("<td>To</td><td>{0}</td>", string.Join(",", msg.To.Select(f => { return f.Address; })));
            content += "</tr>";

            content += "<tr>";
            content += string.Format("<td>Subject</td><td>{0}</td>", msg.Subject);
            content += "</tr>";

            content += "<tr>";
            content += string.Format("<td>Message</td><td>{0}</td>", msg.Body);
            content += "</tr>";

            content += "</table>";
            content += "</body></html>";

            try
            {
                // The file name is the current local time as day, abbreviated month, year, hours,
                // minutes and seconds.
                System.IO.File.WriteAllText(string.Format("{0}\\Email_{1}.html", LogDirectory, DateTime.Now.ToString("ddMMMyyyyHHmmss")), content);
            }
            catch(Exception e)
            {
                log.Error("TORRADOR.Library.Email.EmailerBase.WriteMessageToLog: Unable to write email to disk", e);
            }
        }
		
		private static readonly ILog log = LogManager.GetLogger(typeof(EmailerBase));
    }
}
