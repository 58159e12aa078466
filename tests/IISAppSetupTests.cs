using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using TORRADOR.Library.Constants;
using TORRADOR.Library.Exceptions;
using TORRADOR.Library.IISAppSetup;
using TORRADOR.Library.Management.AspNet;
using TORRADOR.Library.Management.Database;
using TORRADOR.Library.Management.IIS;
using Xunit;

namespace TORRADOR.Tests
{
    /// <summary>
    /// Each test builds its own folders with Repo.TempDir, so tests in this class share no machine
    /// state.
    /// </summary>
    public class IISAppSetupTests
    {
        /// <summary>
        /// A stand-in IIS machine of its own: registry and folders in a temporary folder, filled
        /// by stubs/iis-machine.sh unless absent.
        /// </summary>
        private static Dictionary<string, string> Machine(bool present)
        {
            var dir = Repo.TempDir();
            var environment = new Dictionary<string, string>
            {
                { "MONO_REGISTRY_PATH", Path.Combine(dir, "registry") },
                { "IIS_STANDIN_ROOT", Path.Combine(dir, "iis") },
                { "MONO_IOMAP", "all" }
            };
            // The install script must exit 0, or every later check would run against a half-built
            // machine.
            if (present)
                Assert.Equal(0, Repo.Run("bash", "stubs/iis-machine.sh install", "", environment).Key);
            return environment;
        }

        private static KeyValuePair<int, string> IISAppSetup(string args, Dictionary<string, string> machine)
        {
            return Repo.Run("mono", "TORRADOR.Library.IISAppSetup.exe " + args, "004_TORRADORLibraryIISAppSetup/bin/Debug", machine);
        }

        [Fact]
        public void HelpAndBadArguments()
        {
            var machine = Machine(false);
            var help = IISAppSetup("-h", machine);
            Assert.Equal(0, help.Key);
            Assert.Contains("Usage:", help.Value);
            var none = IISAppSetup("", machine);
            Assert.Equal(1, none.Key);
            Assert.Contains("See Usage (-h)", none.Value);
            Assert.Contains("virtual path is a mandatory option", IISAppSetup("-runmode=5", machine).Value);
        }

        [Fact]
        public void ChecksAnswerAsTheMachineIs()
        {
            var present = Machine(true);
            var absent = Machine(false);
            // The runs alternate present and absent for each mode. runs[0] is mode 1 on the
            // present machine and runs[6] is mode 4 on it. Results are read in this order, not in
            // order of completion.
            var runs = new[] { 1, 2, 3, 4 }.SelectMany(mode => new[]
            {
                Task.Run(() => IISAppSetup("-ppath=/tmp -runmode=" + mode, present)),
                Task.Run(() => IISAppSetup("-ppath=/tmp -runmode=" + mode, absent))
            }).ToArray();

            // The present machine always exits 0, and the absent one exits with a different code
            // for each mode.
            Assert.Equal(new[] { 0, 2, 0, 3, 0, 4, 0, 7 }, runs.Select(r => r.Result.Key));
            Assert.Contains("Found IIS 7.5", runs[0].Result.Value);
            Assert.Contains("Found Microsoft SQL Server 2008 R2", runs[6].Result.Value);
        }

        [Fact]
        public void ConfigureReachesThePermissionStepAndRemoveUndoesIt()
        {
            var machine = Machine(true);
            var app = Repo.TempDir();

            // Configure exits 1 at the permission step on this platform, but the application is
            // already recorded by then, as the next lines check.
            var configure = IISAppSetup("-runmode=0 -vpath=expenses -ppath=" + app, machine);
            Assert.Equal(1, configure.Key);
            Assert.Contains("Creating application to be accessed at http://localhost/expenses...Done", configure.Value);
            Assert.Contains("Operation is not supported on this platform", configure.Value);
            var state = File.ReadAllText(Path.Combine(machine["IIS_STANDIN_ROOT"], "applicationHost.xml"));
            Assert.Contains("path=\"/expenses\" physicalPath=\"" + app + "\" applicationPool=\"ASP.NET v4.0\"", state);

            Assert.Equal(0, IISAppSetup("-runmode=5 -vpath=expenses", machine).Key);
            // Removing the same application a second time exits 1 with a message.
            var again = IISAppSetup("-runmode=5 -vpath=expenses", machine);
            Assert.Equal(1, again.Key);
            Assert.Contains("No application with virtual path 'expenses' exists", again.Value);
        }

        [Fact]
        public void CmdArgsParsingAndValidity()
        {
            // An unknown option asks for help rather than failing.
            Assert.Equal(ExitCodes.SHOW_HELP, new CmdArgs(new[] { "-x=1" }).ParseArgs());

            var defaults = new CmdArgs(new[] { "-ppath=/srv" });
            Assert.Equal(ExitCodes.OK, defaults.ParseArgs());
            Assert.Equal("v4.0", defaults.DotNetFramework);
            Assert.Equal(4, defaults.MVCFramework);
            Assert.Equal(0, defaults.RunMode);
            Assert.True(defaults.AreOptionsValid);

            var noPhysical = new CmdArgs(new[] { "-vpath=x" });
            noPhysical.ParseArgs();
            Assert.False(noPhysical.AreOptionsValid);
        }

        [Fact]
        public void IISHandlerPoolsApplicationsAndDefaultSite()
        {
            var root = Repo.TempDir();
            // IISHandler reads its root from this process's environment, so this setting lasts for
            // the rest of the test run.
            Environment.SetEnvironmentVariable("IIS_STANDIN_ROOT", root);

            var reusing = new IISHandler();
            reusing.SetupApplicationPool(DotNet.Framework.v2_0);
            Assert.Equal("DefaultAppPool", reusing.AppPool.Name);

            var creating = new IISHandler();
            creating.CreateApplication("app", "/srv/one", DotNet.Framework.v4_0);
            Assert.Equal("ASP.NET v4.0", creating.AppPool.Name);
            // "app" and "/app" name the same application, so the second call replaces the /srv/one
            // mapping.
            creating.CreateApplication("/app", "/srv/two", DotNet.Framework.v4_0);
            var state = File.ReadAllText(Path.Combine(root, "applicationHost.xml"));
            Assert.DoesNotContain("/srv/one", state);
            Assert.Contains("path=\"/app\" physicalPath=\"/srv/two\"", state);
            Assert.Throws<InvalidPathException>(() => creating.CreateApplication("app", "", DotNet.Framework.v4_0));

            // A site bound on port 443 is chosen over one on 8080. With only 8080 there is no
            // default site.
            File.WriteAllText(Path.Combine(root, "applicationHost.xml"),
                "<iis><site name='Other'><binding address='0.0.0.0' port='8080' /></site>" +
                "<site name='Secure'><binding address='0.0.0.0' port='443' /></site></iis>");
            Assert.Equal("Secure", new IISHandler().GetDefaultWebSite().Name);
            File.WriteAllText(Path.Combine(root, "applicationHost.xml"), "<iis><site name='Other'><binding address='0.0.0.0' port='8080' /></site></iis>");
            Assert.Null(new IISHandler().GetDefaultWebSite());
        }

        [Fact]
        public void AspNetAndSqlServerHandlersReadTheRegistry()
        {
            var machine = Machine(true);
            // Mono reads the machine registry's folder once, at the first registry access.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", machine["MONO_REGISTRY_PATH"]);

            // Only known framework versions are accepted; 3.5 throws.
            Assert.Throws<NotSupportedException>(() => new AspNetHandler(3.5));
            Assert.Equal(Path.Combine(machine["IIS_STANDIN_ROOT"], "Microsoft.NET/Framework/v4.0.30319"), new AspNetHandler(4.0).IsAspNetInstalled());
            Assert.Equal("", new AspNetHandler(2.0).IsAspNetInstalled());
            Assert.True(new AspNetHandler(4.0).RegisterAspNet());
            // With aspnet_regiis.exe replaced by a script that exits 1, registration reports
            // false, so success follows the tool's exit code.
            File.WriteAllText(Path.Combine(machine["IIS_STANDIN_ROOT"], "Microsoft.NET/Framework/v4.0.30319/aspnet_regiis.exe"), "#!/bin/sh\nexit 1\n");
            Assert.False(new AspNetHandler(4.0).RegisterAspNet());

            // The same handler sees each registry change, so the version is read again on every
            // call.
            var sql = new MSSqlHandler();
            Assert.Equal(MSSqlServerVersion.Version.v10_50, sql.GetMSSqlServerVersion());
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "9.00.1399.06");
            Assert.Equal(MSSqlServerVersion.Version.v9_00, sql.GetMSSqlServerVersion());
            // A version string that matches no known version maps to UNKNOWN.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "11.0.2100");
            Assert.Equal(MSSqlServerVersion.Version.UNKNOWN, sql.GetMSSqlServerVersion());
        }
    }
}
