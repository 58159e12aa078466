/*
 * Detects Microsoft SQL Server through the local machine registry and maps its recorded version to
 * an MSSqlServerVersion.Version value. GetMSSqlServerVersion calls IsMSSqlInstalled first and
 * reads the CurrentVersion value only when the product key exists. Both methods log a failure and
 * throw a new Exception wrapping it.
 */
namespace TORRADOR.Library.Management.Database
{
    using Microsoft.Win32;
    using System;

    [TORRADOR.Library.Test.Attributes.Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
    /// <summary>
    /// Object representation of the Microsoft SQL Server
    /// </summary>
    public class MSSqlHandler
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MSSqlHandler));

        /// <summary>
        /// Registry Local Machine root node
        /// </summary>
        private static readonly RegistryKey m_rkHKLM = Registry.LocalMachine;

        /// <summary>
        /// Method to check whether Microsoft SQL Server is installed on the system
        /// </summary>
        /// <returns>bool</returns>
        public bool IsMSSqlInstalled()
        {
            RegistryKey rk;

            try
            {
                rk = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                // The key is only opened to test that it exists, so it is closed at once; Close
                // leaves the local reference non-null, which the return below relies on.
                if (rk != null)
                    rk.Close();
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.Database.MSSqlHandler.IsMSSqlInstalled: Unable to check whether Microsoft SQL Server is installed", ex);
                // The same message is kept on the wrapping exception, with the original as its
                // inner exception.
                throw new Exception("TORRADOR.Library.Management.Database.MSSqlHandler.IsMSSqlInstalled: Unable to check whether Microsoft SQL Server is installed", ex);
            }

            return rk != null;
        }

        /// <summary>
        /// Method that returns the Microsoft SQL Server version installed on the server
        /// </summary>
        /// <returns>MSSqlServerVersion.Version</returns>
        public MSSqlServerVersion.Version GetMSSqlServerVersion()
        {
            // Stays UNKNOWN when SQL Server is not installed.
            MSSqlServerVersion.Version serverVersion = MSSqlServerVersion.Version.UNKNOWN;
            
            try
            {
                // A missing product key skips the version lookup entirely.
                if (IsMSSqlInstalled())
                {
                    string version;
                    using (RegistryKey rk = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\CurrentVersion"))
                    {
                        version = rk.GetValue("CurrentVersion").ToString();
                    }
                    // For "10.50.1600.1" the first two parts give "v10_50", which parses to
                    // Version.v10_50; the "v" prefix keeps the string from being read as a plain
                    // number.
                    string[] versionElements = version.Split('.');

                    // An unmatched major.minor such as "11.0" gives UNKNOWN.
                    if (!Enum.TryParse<MSSqlServerVersion.Version>(String.Format("v{0}_{1}", versionElements[0], versionElements[1]), out serverVersion))
                        serverVersion = MSSqlServerVersion.Version.UNKNOWN;
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.Database.MSSqlHandler.GetMSSqlServerVersion: Unable to check which Microsoft SQL Server versions are installed", ex);
                throw new Exception("TORRADOR.Library.Management.Database.MSSqlHandler.GetMSSqlServerVersion: Unable to check which Microsoft SQL Server versions are installed", ex);
            }

            return serverVersion;
        }
    }
}
