namespace TORRADOR.Library.Management.AspNet
{
    using TORRADOR.Library.Test.Attributes;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Class to manage/handle .NET's (ASP.NET) installation details 
    /// and registration once installed
    /// </summary>
    public class AspNetHandler
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AspNetHandler));

        /// <summary>
        /// Read-only reference to the Registry HKLM root
        /// </summary>
        private readonly RegistryKey m_rkHKLM = Registry.LocalMachine;

        /// <summary>
        /// ASP.NET version
        /// </summary>
        private double m_version;

        /// <summary>
        /// Path to .NET installation directory
        /// </summary>
        private string m_path;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="version">ASP.NET version</param>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public AspNetHandler(double version)
        {
            // Only exact 2.0 and 4.0 are accepted, because IsAspNetInstalled matches registry
            // subkeys by this value formatted as "0.0".
            if ((version != 2.0d) && (version != 4.0d))
            {
                log.Error("TORRADOR.Library.Management.AspNet.AspNetHandler.Ctor: Unsupported .NET version specified");
                throw new NotSupportedException("Only ASP.NET versions 2.0 and 4.0 are supported");
            }

            // m_path is not set here; RegisterAspNet resolves it lazily on first use.
            m_version = version;
        }

        /// <summary>
        /// Checks whether a specific version of ASP.NET has been installed
        /// </summary>
        /// <returns>string: The installation path of the specified version of ASP.NET, empty if not found, null on error</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public string IsAspNetInstalled()
        {
            // Empty return means no matching subkey was found; null means the lookup itself
            // failed.
            string path = "";
        
            try
            {
                using (RegistryKey rk = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\ASP.NET"))
                {
                    string[] keyNames = rk.GetSubKeyNames();
                    foreach (string s in keyNames)
                    {
                        // Invariant culture keeps the prefix as "4.0" on locales that use a comma
                        // decimal separator; this is a prefix match, so "4.0.30319.0" matches.
                        if (s.StartsWith(m_version.ToString("0.0", CultureInfo.InvariantCulture)))
                        {
                            // When several subkeys match, the last one enumerated wins.
                            using (RegistryKey versionKey = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\ASP.NET\" + s))
                            {
                                path = versionKey.GetValue("Path").ToString();
                            }
                        }
                    }
                }

                return path;
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.AspNet.AspNetHandler.IsAspNetInstalled: Unable to check whether ASP.NET is installed", ex);
                return null;
            }
        }

        /// <summary>
        /// Register ASP.NET modules.
        /// MUST be called only after registering ASP.NET 4.0 and greater
        /// </summary>
        /// <returns>bool: Indicates whether the method successfully registered all .NET modules</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool RegisterAspNet()
        {
            // If the installation path is null check for the path once more
            if (String.IsNullOrEmpty(m_path))
            {
                // If this returns empty or null, m_path stays unusable and is looked up again on
                // the next call.
                m_path = IsAspNetInstalled();
            }

            // Complete the filename of aspnet_regiis
            string regiisFilename = string.Format(@"{0}\aspnet_regiis.exe", m_path);

            try
            {
                /// Build the process with this path
                using (Process regiisProcess = new Process())
                {
                    // A missing or empty path gives "\aspnet_regiis.exe", which fails to start and
                    // lands in the catch.
                    regiisProcess.StartInfo = new ProcessStartInfo(regiisFilename, " -ir");
                    regiisProcess.StartInfo.CreateNoWindow = true;
                    // With shell execute on, CreateNoWindow is ignored; WindowStyle is the setting
                    // that hides the window.
                    regiisProcess.StartInfo.UseShellExecute = true;
                    regiisProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    /// Start and wait for it to finish
                    regiisProcess.Start();
                    regiisProcess.WaitForExit();

                    /// Success is the tool's exit code 0
                    return regiisProcess.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.AspNet.AspNetHandler.RegisterAspNet: Unable to register ASP.NET modules", ex);
                return false;
            }
        }
    }
}
