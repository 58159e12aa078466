/*
 * Runs the command-line IIS setup tool. It sizes the console and loads the log4net settings, then
 * builds an AppWorker, which parses the arguments at once. Unless help was asked for, the options
 * must pass AreOptionsValid, and the run mode then picks one worker operation. The worker's
 * ExitCode becomes the process exit code, and any exception, including argument errors thrown
 * while building the worker, is logged, printed and turned into ERROR.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;
using TORRADOR.Library.Exceptions;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IISAppSetup
{
    public class AppMain
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AppMain));

        /// <summary>
        /// Prints the option table; it is reached only when parsing returned SHOW_HELP, which
        /// happens for -h or for any unrecognised switch that carries a value.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public static void ShowUsage()
        {
            Console.WriteLine("\nUsage:");
            Console.WriteLine("TORRADOR.Library.IISAppSetup.exe [-runmode=0] [-net=v4.0] [-mvc=4] [-vpath=Xyz] [-ppath=C:\\Xyz]");
            Console.WriteLine("\nOptions:");
            Console.WriteLine("-h        N/A                    Shows this help");
            Console.WriteLine("-ppath    Conditional Mandatory  Absolute physical path where the application binaries are stored.");
            Console.WriteLine("-vpath    Conditional Mandatory  Virtual path relative to http://localhost/ Eg. xyz");
            Console.WriteLine("-net      Optional               .NET Framework version to be used. Eg. v3.5. Defaults to v4.0");
            Console.WriteLine("-mvc      Optional               MVC Framework of the application. Eg. 4. Defaults to 4");
            Console.WriteLine("-runmode  Optional               Specifies the run mode for the utility. Eg. 1. Defaults to 0");
            Console.WriteLine("                                 0 - Configure application under IIS");
            Console.WriteLine("                                 1 - Check if IIS is installed");
            Console.WriteLine("                                 2 - Check if ASP.NET feature is installed in IIS");
            Console.WriteLine("                                 3 - Check if ASP.NET MVC is installed");
            Console.WriteLine("                                 4 - Check if SQL Server is installed");
            Console.WriteLine("                                 5 - Remove application from IIS");
        }

        /// <summary>
        /// The int result is the process exit code: 0 for success or help, 1 for an exception or a
        /// failed setup step, and other values for the failed check as listed in ExitCodes.
        /// </summary>
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public static int Main(string[] args)
        {
            // Throws when output is redirected or the buffer is smaller than 120x30; the run then
            // goes on at the console's own size.
            try
            {
                Console.SetWindowSize(120, 30);
            }
            catch (IOException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            // Logging is configured before the worker is built so later log calls use these
            // settings; the relative path resolves against the current working directory.
            XmlConfigurator.Configure(new FileInfo("TORRADOR.Library.IISAppSetup.exe.config"));

            var exitCode = ExitCodes.OK;

            try
            {
                // Parsing runs inside the constructor, which throws InvalidArgumentsException for
                // INVALID_ARGS, such as no arguments or a switch without '='; the first catch
                // handles it.
                var worker = new AppWorker(args);
                // Reading AreOptionsValid also fills AreOptionsValidReason, so the exception gets
                // the message for the mode that failed; for example, -runmode=5 without -vpath
                // fails here.
                if (worker.ExitCode != ExitCodes.SHOW_HELP && !worker.CommandArgs.AreOptionsValid)
                {
                    throw new InvalidArgumentsException(worker.CommandArgs.AreOptionsValidReason, null);
                }

                if (worker.ExitCode == ExitCodes.SHOW_HELP)
                {
                    ShowUsage();
                    // Showing help counts as success, not as SHOW_HELP.
                    return (int)ExitCodes.OK;
                }

                // A run mode outside 0 to 5 matches no case, so nothing runs and the exit code
                // stays the OK left by parsing.
                switch (worker.CommandArgs.RunMode)
                {
                    case 0:
                        worker.ConfigureApplication();
                        break;
                    case 1:
                        worker.CheckIIS();
                        break;
                    case 2:
                        worker.CheckIISASPNET();
                        break;
                    case 3:
                        worker.CheckASPNETMVC();
                        break;
                    case 4:
                        worker.CheckSqlServer();
                        break;
                    case 5:
                        worker.RemoveApplication();
                        break;
                }

                exitCode = worker.ExitCode;
            }
            catch (InvalidArgumentsException ex)
            {
                log.Error("TORRADOR.Library.IISAppSetup.AppMain.Main: Error occured", ex);
                Console.WriteLine("Invalid arguments. " + ex.Message + " See Usage (-h) for more details.");
                // Argument errors and all other failures both return ERROR.
                return (int)ExitCodes.ERROR;
            }
            catch (Exception ex)
            {
                // Other failures, such as a FormatException from a non-numeric -mvc or -runmode
                // value, show only their message; the full exception goes to the log.
                log.Error("TORRADOR.Library.IISAppSetup.AppMain.Main: Error occured.", ex);
                Console.WriteLine("Error occurred: " + ex.Message);
                return (int)ExitCodes.ERROR;
            }

            // The separator is logged only on this path; help and error returns skip it.
            log.Info("------------------------------------- X O X -------------------------------------\n");

            return (int)exitCode;
        }

    }
}
