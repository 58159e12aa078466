using System.Configuration;
using System.Web.Configuration;
using System.Web.Hosting;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete {
   /// <summary>
   /// Settings shared by the web app and the console programs. The connection string is the
   /// configuration's connection string named "Expenses"; setting it saves it back there.
   /// </summary>
   public static class AppConstants {
      public const string ConnectionStringName = "Expenses";

      public static string ConnectionString {
         get {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            return settings == null ? null : settings.ConnectionString;
         }
         set {
            if (value == ConnectionString) { return; }
            Configuration config = HostingEnvironment.IsHosted
               ? WebConfigurationManager.OpenWebConfiguration("~")
               : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings.Remove(ConnectionStringName);
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(ConnectionStringName, value, "System.Data.SqlClient"));
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("connectionStrings");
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
