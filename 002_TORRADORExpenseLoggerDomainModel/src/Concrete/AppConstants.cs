using System;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete {
   /// <summary>
   /// Settings shared by the web app and the console programs. The connection string is the
   /// configuration's connection string named "Expenses"; setting it saves it back there.
   /// </summary>
   public static class AppConstants {
      public const string ConnectionStringName = "Expenses";

      // The value last set: the configuration may not re-read a section this process added.
      private static string m_connectionString;

      public static string ConnectionString {
         get {
            if (m_connectionString != null) { return m_connectionString; }
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            return settings == null ? null : settings.ConnectionString;
         }
         set {
            if (value == ConnectionString) { return; }
            m_connectionString = value;
            // The configuration file of this program: Web.config in the web app, the .exe.config
            // of a console program.
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XDocument config = XDocument.Load(file);
            XElement strings = config.Root.Element("connectionStrings");
            if (strings == null) {
               strings = new XElement("connectionStrings");
               XElement sections = config.Root.Element("configSections");
               if (sections != null) { sections.AddAfterSelf(strings); } else { config.Root.AddFirst(strings); }
            }
            XElement entry = strings.Elements("add").FirstOrDefault(e => (string)e.Attribute("name") == ConnectionStringName);
            if (entry == null) {
               entry = new XElement("add", new XAttribute("name", ConnectionStringName), new XAttribute("providerName", "System.Data.SqlClient"));
               strings.Add(entry);
            }
            entry.SetAttributeValue("connectionString", value);
            config.Save(file);
         }
      }

      /// <summary>
      /// True once setup has stored a connection string.
      /// </summary>
      public static bool DbConfigured {
         get { return !string.IsNullOrEmpty(ConnectionString); }
      }

      /// <summary>
      /// Description of the category that expense forms preselect.
      /// </summary>
      public static string DefaultSelectedCategory { get; set; }

      public static string Currency {
         get { return "$"; }
      }
   }
}
