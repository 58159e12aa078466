namespace TORRADOR.Library.Management.MVC
{
    using TORRADOR.Library.Test.Attributes;
    using Microsoft.Win32;
    using System;

    /// <summary>
    /// Detects installed ASP.NET MVC runtimes by their registry keys.
    /// </summary>
    public class MVCHandler
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MVCHandler));
        /// <summary>
        /// Read-only reference to the Registry HKLM root
        /// </summary>
        private readonly RegistryKey m_rkHKLM = Registry.LocalMachine;

        /// <summary>
        /// Method to check whether a specific version of MVC is installed
        /// </summary>
        /// <param name="version">int: MVC version</param>
        /// <returns>string. The path to the installation, if installed, null otherwise</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public string IsMVCInstalled(int version)
        {
            try
            {
                // Check for the existence of the registry key
                using (RegistryKey rk = m_rkHKLM.OpenSubKey(String.Format(@"SOFTWARE\Microsoft\ASP.NET MVC {0}\Runtime", version)))
                {
                    // Return the install path
                    return rk.GetValue("InstallPath").ToString();
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.MVC.MVCHandler.IsMVCInstalled: Unable to check whether ASP.NET MVC v" + version + " is installed", ex);
                return null;
            }
        }
    }
}
