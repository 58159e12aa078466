/*
 * Carries out the setup tool's operations through handler objects for IIS, ASP.NET, MVC, SQL
 * Server and folder permissions. The constructor parses the arguments into a CmdArgs and keeps the
 * parse result as the starting ExitCode. Each check prints a message, queries its handler, and on
 * failure overwrites ExitCode with a code for that check. ConfigureApplication chains the checks
 * and stops at the first failure, then runs the setup steps in order, each only if the previous
 * one succeeded. Callers read the outcome from ExitCode, and the values found along the way from
 * IISVersion and MVCInstallPath.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Threading;
using log4net;
using TORRADOR.Library.Constants;
using TORRADOR.Library.Exceptions;
using TORRADOR.Library.Management.AccessControl;
using TORRADOR.Library.Management.AspNet;
using TORRADOR.Library.Management.Database;
using TORRADOR.Library.Management.IIS;
using TORRADOR.Library.Management.MVC;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IISAppSetup
{
    public class AppWorker
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AppWorker));

        /// <summary>
        /// Pause in milliseconds after most handler calls; a full successful configure run makes
        /// four pausing checks and four pausing steps, 8 × 2000 = 16 seconds of waiting.
        /// </summary>
        private readonly int m_sleepTimer = 2000;
        private IISHandler m_iisHandler;
        private MVCHandler m_mvcHandler;
        /// <summary>
        /// Unlike the three handlers built in the constructor, this one and m_aspnetHandler are
        /// created only inside ConfigureApplication from the parsed arguments, and they stay null
        /// until then.
        /// </summary>
        private UsersHandler m_userHandler;
        private AspNetHandler m_aspnetHandler;
        private MSSqlHandler m_mssqlHandler;

        private double m_iisVersion;       // eg. 6.0, 7.0, 8.0
        private string m_mvcInstallPath;   // Eg. E:\Program Files\Microsoft ASP.NET\ASP.NET MVC 3\

        private CmdArgs m_cmdArgs;
        private ExitCodes m_exitCode;

        /// <summary>
        /// Zero until CheckIIS runs; after a failed check it holds the handler's non-positive
        /// answer.
        /// </summary>
        public double IISVersion
        {
            get { return m_iisVersion; }
        }

        /// <summary>
        /// Null until CheckASPNETMVC runs; null or empty afterwards means MVC was not found.
        /// </summary>
        public string MVCInstallPath
        {
            get { return m_mvcInstallPath; }
        }

        /// <summary>
        /// Starts as the ParseArgs result, OK or SHOW_HELP, and is replaced by whichever check or
        /// step fails; a success never resets it to OK.
        /// </summary>
        public ExitCodes ExitCode
        {
            get { return m_exitCode; }
        }

        public CmdArgs CommandArgs
        {
            get { return m_cmdArgs; }
        }

        /// <summary>
        /// Parsing runs immediately, and an INVALID_ARGS result throws, so a constructed worker
        /// holds OK or SHOW_HELP as its ExitCode.
        /// </summary>
        public AppWorker(string[] args)
        {
            m_iisHandler = new IISHandler();
            m_mvcHandler = new MVCHandler();
            m_mssqlHandler = new MSSqlHandler();

            m_cmdArgs = new CmdArgs(args);
            m_exitCode = m_cmdArgs.ParseArgs();

            if (m_exitCode == ExitCodes.INVALID_ARGS) throw new InvalidArgumentsException();
        }

        /// <summary>
        /// Stores the handler's answer in m_iisVersion for IISVersion and returns true only for a
        /// positive version, setting IIS_NOT_FOUND (2) otherwise.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool CheckIIS()
        {
            var msg = "Checking if IIS is installed...";
            Console.Write("\n" + msg);
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckIIS: " + msg);

            m_iisVersion = m_iisHandler.IsIISInstalled();
            Thread.Sleep(m_sleepTimer);

            // IsIISInstalled answers -1 when IIS was not found; nothing is printed in this case,
            // unlike the other checks.
            if (m_iisVersion <= 0)
            {
                m_exitCode = ExitCodes.IIS_NOT_FOUND;
                return false;
            }

            msg = "Yes (Found IIS " + m_iisVersion + ")";
            Console.Write(msg);
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckIIS: " + msg);

            return true;
        }

        /// <summary>
        /// Sets ASPNET_NOT_FOUND (3) on failure; on success ExitCode is left as it was.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool CheckIISASPNET()
        {
            var msg = "Checking if IIS ASP.NET Feature is installed...";
            Console.Write("\n" + msg);
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckIISASPNET: " + msg);

            var aspNetFound = m_iisHandler.IsASPNETInstalled();
            Thread.Sleep(m_sleepTimer);

            if (aspNetFound)
            {
                Console.Write("Yes");
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckIISASPNET: Yes IIS ASP.NET feature is installed");
            }
            else
            {
                m_exitCode = ExitCodes.ASPNET_NOT_FOUND;
                Console.Write("No");
                log.Error("TORRADOR.Library.IISAppSetup.AppWorker.CheckIISASPNET: IIS ASP.NET feature was not found");
            }

            return aspNetFound;
        }

        /// <summary>
        /// Asks for the MVC version from the arguments, 4 unless -mvc gave another; the returned
        /// install path is kept for MVCInstallPath, and a null or empty path means failure with
        /// ASPNETMVC_NOT_FOUND (4).
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool CheckASPNETMVC()
        {
            var msg = string.Format("Checking if ASP.NET MVC {0} is installed...", m_cmdArgs.MVCFramework);
            Console.Write("\n" + msg);
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckASPNETMVC: " + msg);

            m_mvcInstallPath = m_mvcHandler.IsMVCInstalled(m_cmdArgs.MVCFramework);
            Thread.Sleep(m_sleepTimer);

            var mvcFound = !String.IsNullOrEmpty(m_mvcInstallPath);
            if (mvcFound)
            {
                msg = "Yes. (Located at " + m_mvcInstallPath + ")";
                Console.Write(msg);
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckASPNETMVC: " + msg);
            }
            else
            {
                m_exitCode = ExitCodes.ASPNETMVC_NOT_FOUND;
                Console.Write("No");
                log.Error("TORRADOR.Library.IISAppSetup.AppWorker.CheckASPNETMVC: ASP.NET MVC v" + m_cmdArgs.MVCFramework + " not installed");
            }

            return mvcFound;
        }

        /// <summary>
        /// Example: with IIS and ASP.NET present but MVC 4 missing, the run stops after the third
        /// check with ExitCode ASPNETMVC_NOT_FOUND (4). The return is false only when a check
        /// fails; a failed setup step shows up as ExitCode ERROR instead, which Main reads.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool ConfigureApplication()
        {
            if (!CheckIIS()) return false;
            if (!CheckIISASPNET()) return false;
            if (!CheckASPNETMVC()) return false;
            // The folder must exist before any IIS step runs; a missing folder gives INVALID_ARGS
            // (5) even though the arguments parsed.
            if (!CheckPhysicalPath()) return false;
            if (!CheckSqlServer()) return false;

            // Each later step runs only while this stays true, so the first failed step skips all
            // the steps after it.
            var success = false;

            Console.Write("\nSetting up application pool properties...");
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Setting up application pool properties...");
            // The framework string, v4.0 unless -net gave another, is mapped through
            // DotNet.FrameworkReverseLookUp before it reaches the handler; the same mapping feeds
            // both CreateApplication calls.
            success = m_iisHandler.SetupApplicationPool(DotNet.FrameworkReverseLookUp[m_cmdArgs.DotNetFramework]);
            Thread.Sleep(m_sleepTimer);
            Console.Write("Done");

            if (success)
            {
                if (String.IsNullOrEmpty(m_cmdArgs.VirtualPath))
                {
                    Console.Write("\nCreating application to be accessed at http://localhost/...");
                    log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Creating application to be accessed at http://localhost/...");
                    success = m_iisHandler.CreateApplication(m_cmdArgs.PhysicalPath, DotNet.FrameworkReverseLookUp[m_cmdArgs.DotNetFramework]);
                    Thread.Sleep(m_sleepTimer);
                    Console.Write("Done");
                }
                else
                {
                    Console.Write("\nCreating application to be accessed at http://localhost/" + m_cmdArgs.VirtualPath + "...");
                    log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Creating application to be accessed at http://localhost/" + m_cmdArgs.VirtualPath + "...");
                    success = m_iisHandler.CreateApplication(m_cmdArgs.VirtualPath, m_cmdArgs.PhysicalPath, DotNet.FrameworkReverseLookUp[m_cmdArgs.DotNetFramework]);
                    Thread.Sleep(m_sleepTimer);
                    Console.Write("Done");
                }
            }

            if (success)
            {
                Console.Write("\nGiving local user IUSR write permissions to " + m_cmdArgs.PhysicalPath + "...");
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Giving local user IUSR write permissions to " + m_cmdArgs.PhysicalPath + "...");
                // Grants the local IUSR account write rights on the physical path; this handler is
                // built here with that path.
                m_userHandler = new UsersHandler("IUSR", m_cmdArgs.PhysicalPath);
                success = m_userHandler.SetPermissions(FileSystemRights.Write);
                Thread.Sleep(m_sleepTimer);
                Console.Write("Done");
            }

            if (success)
            {
                Console.Write("\nRe-registering ASP.NET " + m_cmdArgs.DotNetFramework + " with IIS just in case...");
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Re-registering ASP.NET " + m_cmdArgs.DotNetFramework + " with IIS just in case...");
                // "v4.0" becomes 4.0, read with the invariant culture's decimal point whatever the
                // machine's locale.
                m_aspnetHandler = new AspNetHandler(Double.Parse(m_cmdArgs.DotNetFramework.Replace("v", ""), CultureInfo.InvariantCulture));
                success = m_aspnetHandler.RegisterAspNet();
                Thread.Sleep(m_sleepTimer);
                Console.Write("Done");
            }

            // A failure in any of the four setup steps ends here with ExitCode ERROR (1).
            if (success)
            {
                Console.WriteLine("\nSite creation successful");
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Site creation successful");
            }
            else
            {
                m_exitCode = ExitCodes.ERROR;
                Console.WriteLine("\nSite creation failed");
                log.Error("TORRADOR.Library.IISAppSetup.AppWorker.ConfigureApplication: Site creation failed");
            }

            return true;
        }

        /// <summary>
        /// Returns false with MSSQLSERVER_NOT_FOUND (7) when no instance is found; when one is
        /// found, its version is turned into a display name through
        /// MSSqlServerVersion.VersionLookup. Unlike the other checks, it does not pause.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool CheckSqlServer()
        {
            Console.Write("\nChecking whether Microsoft SQL Server is installed");
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckSqlServer: Checking whether Microsoft SQL Server is installed...");

            if (m_mssqlHandler.IsMSSqlInstalled())
            {
                var version = m_mssqlHandler.GetMSSqlServerVersion();
                var msg = "Yes. Found " + MSSqlServerVersion.VersionLookup[version] + ".";
                Console.Write(msg);
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckSqlServer: " + msg);
            }
            else
            {
                m_exitCode = ExitCodes.MSSQLSERVER_NOT_FOUND;
                Console.Write("No");
                log.Error("TORRADOR.Library.IISAppSetup.AppWorker.CheckSqlServer: No Microsoft SQL Server instance found on this machine");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only ConfigureApplication calls this; Directory.Exists also returns false for a null or
        /// empty path, so a missing -ppath fails here too.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        private bool CheckPhysicalPath()
        {
            Console.Write("\nChecking whether given physical path exists...");
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckPhysicalPath: Checking whether given physical path exists...");
            var result = Directory.Exists(m_cmdArgs.PhysicalPath);
            Thread.Sleep(m_sleepTimer);

            if (result)
            {
                Console.Write("Yes");
                log.Info("TORRADOR.Library.IISAppSetup.AppWorker.CheckPhysicalPath: Yes, physical path exists.");
            }
            else
            {
                m_exitCode = ExitCodes.INVALID_ARGS;
                Console.Write("No");
                log.Error("TORRADOR.Library.IISAppSetup.AppWorker.CheckPhysicalPath: No, physical path does not exist.");
            }

            return result;
        }

        /// <summary>
        /// Mode 5 operation; AreOptionsValid has already required a non-empty VirtualPath. It
        /// prints nothing to the console, so the outcome appears only in the log and in ExitCode,
        /// which becomes ERROR when the handler returns false.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool RemoveApplication()
        {
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.RemoveApplication: Removing application with virtual path '" + m_cmdArgs.VirtualPath + "' from IIS");
            var result = m_iisHandler.RemoveApplication(m_cmdArgs.VirtualPath);
            log.Info("TORRADOR.Library.IISAppSetup.AppWorker.RemoveApplication: IIS application removed");

            if (!result)
            {
                m_exitCode = ExitCodes.ERROR;
            }

            return result;
        }
    }
}
