/*
 * Builds a read-only description of the configured database from AppConstants.ConnectionString.
 * The constructor opens a connection to read the server version and map it to a product name, then
 * splits the connection string text into data source, catalog, user and password. A failed
 * connection is only logged, so Type keeps its default and the parsed fields are still filled.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    using System;
    using System.Data.SqlClient;
    using log4net;
    using TORRADOR.ExpenseLogger.DomainModel.Concrete;
    using TORRADOR.Library.Management.Database;
    using TORRADOR.Library.Test.Attributes;

    public class DatabaseConfigurationViewModel
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DatabaseConfigurationViewModel));

        public string Type { get; set; }
        public string Database { get; set; }
        public string DataSource { get; set; }
        public string ServerVersion { get; set; }
        public string DbUser { get; set; }
        public string DbPassword { get; set; }

        public DatabaseConfigurationViewModel()
        {
            // Stays as the shown Type when Initialize cannot connect or fails before assigning
            // Type.
            Type = "Microsoft SQL Server";

            Initialize();
        }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        private void Initialize()
        {
            string[] servVersion = null;

            try
            {
                using (SqlConnection dbConn = new SqlConnection(AppConstants.ConnectionString))
                {
                    dbConn.Open();
                    this.ServerVersion = dbConn.ServerVersion;
                    servVersion = dbConn.ServerVersion.Split(new char[] { '.' });

                    MSSqlServerVersion.Version sqlServVer;
                    // Builds an enum member name from the first two version parts, so "10.50.1600"
                    // gives "v10_50". A name with no matching member falls back to UNKNOWN.
                    if (!Enum.TryParse<MSSqlServerVersion.Version>(
                        String.Format("v{0}_{1}", servVersion[0], servVersion[1]),
                        out sqlServVer))
                        sqlServVer = MSSqlServerVersion.Version.UNKNOWN;
                    this.Type = MSSqlServerVersion.VersionLookup[sqlServVer];
                    dbConn.Close();
                }
            }
            catch (Exception)
            {
                // Don't want to throw error; only log it
                log.Error(String.Format(
                    "{0}.{1}.{2}: Unable to connect to database",
                    GetType().Namespace, GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }

            // Runs whether or not the connection succeeded. Keys are compared after lowercasing
            // but must otherwise match exactly, so the keys SetupComplete writes (Data Source,
            // UID, Password, Initial Catalog) all match. A space around '=' stops a key from
            // matching, and a trailing ';' yields an empty key that matches nothing.
            string[] settings = AppConstants.ConnectionString.Split(new char[] { ';' });
            foreach (string setting in settings)
            {
                string[] details = setting.Split(new char[] { '=' });
                switch (details[0].ToLower())
                {
                    case "data source":
                        this.DataSource = details[1];
                        break;
                    case "initial catalog":
                        this.Database = details[1];
                        break;
                    // Any of these three spellings fills DbUser.
                    case "user":
                    case "uid":
                    case "user id":
                        this.DbUser = details[1];
                        break;
                    case "password":
                        // An empty value, as in "Password=", is shown as "<no password>" instead
                        // of a blank.
                        this.DbPassword = String.IsNullOrEmpty(details[1]) ? "<no password>" : details[1];
                        break;
                }
            }
        }
    }
}
