using System;
using System.IO;
using TORRADOR.Library.Email;
using TORRADOR.Library.IO.Csv;
using TORRADOR.Library.IO.Ini;

namespace TORRADOR.Example
{
    /// <summary>
    /// Short example of the libraries: writes and reads back an INI and a CSV file, then sends a
    /// mail through FileEmailer, through Emailer to the SMTP server on localhost:2525, and through
    /// a HubEmailer that forwards to both.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Relative to the current working directory, so where the example writes depends on
            // where it is started.
            var folder = Path.GetFullPath("example-output");

            var ini = new IniFile();
            ini["Database", "Server"] = "localhost";
            ini["Database", "Name"] = "Expenses";
            // A section made of a header row (Id, Description) and data rows, read back by row
            // index and column name.
            ini.AddSection(new DataIniSection("Categories", new[] { "Id", "Description" }, new[] { new[] { "1", "Food" }, new[] { "2", "Rent" } }));
            var iniPath = Path.Combine(folder, "settings.ini");
            IniWriter.Write(iniPath, ini);
            Console.WriteLine("Wrote {0}:\n{1}", iniPath, File.ReadAllText(iniPath));
            var readIni = IniReader.Read(iniPath);
            Console.WriteLine("Read back: Database/Server = {0}, Categories row 1 Description = {1}\n",
                readIni["Database", "Server"], readIni["Categories", 1, "Description"]);

            var csvPath = Path.Combine(folder, "expenses.csv");
            CsvWriter.Write(csvPath, new[] { new[] { "Date", "Description", "Amount" }, new[] { "2012-03-01", "Lunch", "8.50" } });
            Console.WriteLine("Wrote {0}, read back:", csvPath);
            foreach (var row in CsvReader.Read(csvPath))
                Console.WriteLine("  " + string.Join(" | ", row));

            var fileEmailer = new FileEmailer(Path.Combine(folder, "mail-log"), folder, "system@localhost");
            var smtpEmailer = new Emailer(new EmailerSettings
            {
                LogDirectory = Path.Combine(folder, "mail-log"),
                TemplatesLocation = folder,
                Webmaster = "Expense Logger",
                SystemEmail = "system@localhost",
                SmtpHost = "localhost",
                SmtpPort = 2525
            });
            // FileEmailer only writes to the mail-log folder; no server is involved.
            Console.WriteLine("\nFileEmailer sent: {0}", fileEmailer.SendMail("user@localhost", "By file", "Written to the mail log only"));
            // This needs an SMTP server listening on localhost:2525; no SMTP username or password
            // is set.
            Console.WriteLine("Emailer sent: {0}", smtpEmailer.SendMail("user@localhost", "By SMTP", "Sent to localhost:2525"));
            // The hub passes the same mail to both emailers, so the mail log gets another entry
            // and a second SMTP send is attempted.
            var hub = new HubEmailer(new IEmailer[] { fileEmailer, smtpEmailer });
            Console.WriteLine("HubEmailer sent: {0}", hub.SendMail("user@localhost", "By hub", "Forwarded to both emailers"));
            // Both emailers log into the same mail-log folder.
            Console.WriteLine("Mail log: {0}", string.Join(", ", Directory.GetFiles(Path.Combine(folder, "mail-log"))));
        }
    }
}
