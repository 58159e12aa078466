namespace TORRADOR.Library.Management.IIS
{
    using TORRADOR.Library.Exceptions;
    using TORRADOR.Library.Test.Attributes;
    using Microsoft.Win32;
    using Microsoft.Web.Administration;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Wraps a ServerManager; a committed one is read-only, so each commit takes a new one.
    /// </summary>
    public class IISHandler
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(IISHandler));

        /// <summary>
        /// Server manager instance reference
        /// </summary>
        private ServerManager m_iisMgr;

        /// <summary>
        /// Set by SetupApplicationPool or by the AppPool setter; CreateApplication assigns new
        /// applications to this pool.
        /// </summary>
        private ApplicationPool m_appPool;

        public ApplicationPool AppPool
        {
            get { return m_appPool; }
            set { m_appPool = value; }
        }

        /// <summary>
        /// Read-only reference to the Registry HKLM root
        /// </summary>
        private readonly RegistryKey m_rkHKLM = Registry.LocalMachine;

        /// <summary>
        /// Default ctor
        /// </summary>
        public IISHandler()
        {
            m_iisMgr = new ServerManager();
        }

        /// <summary>
        /// To setup the application pool that would be used by the current application instance
        /// </summary>
        /// <param name="framework">TORRADOR.Library.Constants.DotNet.Framework</param>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool SetupApplicationPool(TORRADOR.Library.Constants.DotNet.Framework framework)
        {
            IEnumerable<ApplicationPool> applicationPools;

            try
            {
                // Check if there is an application pool with the same runtime and same pipeline mode as that have been submitted as parameters
                applicationPools = (from ap in m_iisMgr.ApplicationPools where ap.ManagedRuntimeVersion == Constants.DotNet.FrameworkLookup[framework] && ap.ManagedPipelineMode == ManagedPipelineMode.Integrated select ap);

                // If there is at least one such application pool, use it
                if (applicationPools.Count() > 0)
                {
                    m_appPool = applicationPools.First();
                }
                else
                {
                    // Creates a pool named like "ASP.NET v4.0" from the runtime string; if that
                    // name already exists, Add throws.
                    m_appPool = m_iisMgr.ApplicationPools.Add(String.Concat("ASP.NET ", Constants.DotNet.FrameworkLookup[framework]));
                }

                // Setup the application pool based on the parameters
                m_appPool.AutoStart = true;
                // Forced on for every pool, including reused ones, so a pool shared with other
                // applications is changed too.
                m_appPool.Enable32BitAppOnWin64 = true;
                m_appPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                m_appPool.ManagedRuntimeVersion = Constants.DotNet.FrameworkLookup[framework];
                m_appPool.ProcessModel.LoadUserProfile = true;

                // Commit the changes to IIS
                CommitChanges();
            }
            catch (Exception ex)
            {
                // FrameworkLookup is indexed here as well, so an unmapped framework throws again
                // inside this handler.
                log.Error("TORRADOR.Library.Management.IIS.IISHandler.SetupApplicationPool: Unable to setup application pool to use .NET Framework " + Constants.DotNet.FrameworkLookup[framework], ex);
                // "throw ex" resets the stack trace; the logged exception keeps the original one.
                throw ex;
            }

            // Return success
            return true;
        }

        /// <summary>
        /// To create an IIS web application under the default web site's "root" space
        /// </summary>
        /// <param name="virtualPath">string: The virtual path for the application to create under the default web site's "root node" /</param>
        /// <param name="physicalPath">string: The physical path of the application/service associated with the web application to be created</param>
        /// <returns>bool: True/False indicating whether the application was created or not</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool CreateApplication(string virtualPath, string physicalPath, TORRADOR.Library.Constants.DotNet.Framework framework)
        {
            // The pool is set up once per handler; later calls ignore the framework argument.
            if (m_appPool == null)
            {
                SetupApplicationPool(framework);
            }

            // Make sure the virtual path is indeed a path ( must begin with a leading slash )
            string actualVirtualPath = (virtualPath.StartsWith(@"/") ? virtualPath : @"/" + virtualPath);

            // Get the default web site from the IIS Manager
            Site iisWebSite = GetDefaultWebSite();

            // Check for an empty physical path
            if (String.IsNullOrEmpty(physicalPath))
            {
                log.Error("TORRADOR.Library.Management.IIS.IISHandler.CreateApplication: Physical path can not be empty");
                throw new InvalidPathException("Application physical path cannot be empty", null);
            }

            // Remove the application's entry in the Web Site before adding another
            IEnumerable<Application> applications = (from f in iisWebSite.Applications where f.Path == actualVirtualPath select f);
            // An existing application at the same path is replaced, so calling this twice is not
            // an error.
            if (applications.Count() > 0)
            {
                iisWebSite.Applications.Remove(applications.First());
            }

            // Add the application
            iisWebSite.Applications.Add(actualVirtualPath, physicalPath);
            // Indexes by the normalised path so that it matches the entry just added.
            iisWebSite.Applications[actualVirtualPath].ApplicationPoolName = m_appPool.Name;
            CommitChanges();

            // return success
            return true;
        }

        public bool CreateApplication(string physicalPath, TORRADOR.Library.Constants.DotNet.Framework framework)
        {
            // An empty virtual path targets the site root "/".
            return CreateApplication("", physicalPath, framework);
        }

        /// <summary>
        /// To remove an IIS web application under the default web site's "root" space
        /// </summary>
        /// <param name="virtualPath">
        ///     Virtual path to the application. 
        ///     Must match what exists in the default web site of IIS.
        ///     e.g: If the application you are looking to remove is in the default web site's /api path, then you must say "/api" and not just "api"
        ///     You can also simply specify a "/" to signify the root of the default web site's space and if an application is there it will be removed
        ///     Removing the root application of a web site does not remove the web site itself
        /// </param>
        /// <returns>bool: Indicate success or failure</returns>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool RemoveApplication(string virtualPath)
        {
            // Make sure the path is indeed a path ( must begin with a leading slash )
            string actualVirtualPath = (virtualPath.StartsWith(@"/") ? virtualPath : @"/" + virtualPath);

            // Get the default web site from the IIS Manager
            Site iisWebSite = GetDefaultWebSite();

            // Get the application from the web site
            IEnumerable<Application> applications = (from f in iisWebSite.Applications where f.Path == actualVirtualPath select f);

            // Make sure the application exists in the web site
            if (applications.Count() > 0)
            {
                // The first element will be the application we are looking to remove
                iisWebSite.Applications.Remove(applications.First());
            }
            else
            {
                // The message shows the caller's original path, not the normalised one.
                log.Error("TORRADOR.Library.Management.IIS.IISHandler.RemoveApplication: Unable to remove application. No application with virtual path '" + virtualPath + "' exists");
                throw new ApplicationException("No application with virtual path '" + virtualPath + "' exists");
            }

            // Nothing is written to IIS until this commit; the removal above only changes the
            // in-memory collection.
            CommitChanges();

            // Return success
            return true;
        }

        /// <summary>
        /// Commits the changes to IIS. A committed ServerManager is read-only, so the next change
        /// goes through a new one.
        /// </summary>
        private void CommitChanges()
        {
            m_iisMgr.CommitChanges();
            m_iisMgr = new ServerManager();
        }

        /// <summary>
        /// Method to get the default web site of IIS
        /// </summary>
        /// <returns>The default web ste instance</returns>
        public Site GetDefaultWebSite()
        {
            // If there are web sites in IIS
            if (m_iisMgr.Sites.Count > 0)
            {
                // Enumerate through the sites
                foreach (var iisSite in m_iisMgr.Sites)
                {
                    // Get the web site's bindings
                    var iisBindings = iisSite.Bindings;

                    // Enumerate though the bindings
                    foreach (var iisBinding in iisBindings)
                    {
                        // Make sure there are end-points
                        if (iisBinding.EndPoint != null)
                        {
                            // If the port is 80, return this site
                            if (iisBinding.EndPoint.Port == 80)
                            {
                                // The first site in enumeration order with any binding on 80 wins,
                                // whatever its name.
                                return iisSite;
                            }

                            // If the port is 443 ( SSL ), return this site
                            if (iisBinding.EndPoint.Port == 443)
                            {
                                // Port 443 is checked per binding, so a site listed earlier with
                                // only 443 beats a later site on port 80.
                                return iisSite;
                            }
                        }
                    }
                }
            }

            // Default is to return null
            return null;
        }

        /// <summary>
        /// Method to check whether IIS is installed on the system or not
        /// </summary>
        /// <returns>double: Returns the version of IIS. -1 indicates that IIS could not be found</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public double IsIISInstalled()
        {
            // A missing key or an unexpected format ends up in the catch block and returns -1.
            try
            {
                using (RegistryKey rk = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\InetStp"))
                {
                    string versionString = rk.GetValue("VersionString").ToString();

                    // Expects a value like "Version 7.5", where the second token is parsed as 7.5.
                    return double.Parse(versionString.Split(' ')[1], CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.IIS.IISHandler.IsIISInstalled: Unable to check whether IIS is installed", ex);
                return -1.0;
            }
        }

        /// <summary>
        /// Method to check whether ASP.NET is installed on the system or not
        /// </summary>
        /// <returns>bool: True/False depending upon installed status</returns>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool IsASPNETInstalled()
        {
            try
            {
                // Reads the IIS feature flag, which is separate from the runtime registration that
                // AspNetHandler checks.
                int isInstalled;
                using (RegistryKey rk = m_rkHKLM.OpenSubKey(@"SOFTWARE\Microsoft\InetStp\Components"))
                {
                    isInstalled = int.Parse(rk.GetValue("ASPNET").ToString());
                }

                // Only the value 1 counts as installed; a missing key or value returns false
                // through the catch block.
                return (isInstalled == 1);
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.IIS.IISHandler.IsASPNETInstalled: Unable to check whether IIS has ASP.NET feature installed", ex);
                return false;
            }
        }
    }
}
