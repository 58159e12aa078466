/*
 * Holds the command-line switches and turns them into typed options. ParseArgs must run before the
 * properties are read: it fills them from -name=value pairs, applies the defaults v4.0 and MVC 4,
 * and reports OK, SHOW_HELP or INVALID_ARGS. AreOptionsValid then checks the switch that each run
 * mode needs and records the message that AreOptionsValidReason returns.
 */
using System;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IISAppSetup
{
    public class CmdArgs
    {
        private string[] m_args;
        private string m_areOptionsValidReason;

        public string DotNetFramework { get; set; }
        public string VirtualPath { get; set; }
        public string PhysicalPath { get; set; }
        public int MVCFramework { get; set; }
        public int RunMode { get; set; }

        /// <summary>
        /// Mode 0 needs -ppath and mode 5 needs -vpath; other modes pass. Each read for mode 0 or 5
        /// writes the reason even when the check passes, so the reason means something only after
        /// this returns false.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public bool AreOptionsValid
        {
            get
            {
                if (RunMode == 0)
                {
                    m_areOptionsValidReason = "When running in mode 0, physical path is a mandatory option.";
                    return !String.IsNullOrEmpty(PhysicalPath);
                }
                if (RunMode == 5)
                {
                    m_areOptionsValidReason = "When running in mode 5, virtual path is a mandatory option.";
                    return !String.IsNullOrEmpty(VirtualPath);
                }

                return true;
            }
        }

        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public string AreOptionsValidReason
        {
            get
            {
                return m_areOptionsValidReason;
            }
        }

        /// <summary>
        /// Stores the array without parsing it; an MVCFramework of zero means the switch was not
        /// given.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public CmdArgs(string[] args)
        {
            m_args = args;
            MVCFramework = 0;
            RunMode = 0;
        }

        /// <summary>
        /// Examples: -net=v3.5 splits into two parts and sets DotNetFramework; -ppath=C:\a=b splits
        /// into three and gives INVALID_ARGS; -h=1 still shows help. Parsing stops at the first
        /// help or error result.
        /// </summary>
        [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
        public ExitCodes ParseArgs()
        {
            if (m_args.Length == 0) return ExitCodes.INVALID_ARGS;
            foreach (var arg in m_args)
            {
                // A switch other than -h needs one "=" and its value.
                var option = arg.Split('=');
                if (option.Length > 2 || (option.Length == 1 && option[0] != "-h")) return ExitCodes.INVALID_ARGS;

                // Matching is case-sensitive, and any unknown switch with a value shows the help
                // text rather than failing.
                switch (option[0])
                {
                    case "-net":
                        DotNetFramework = option[1];
                        break;
                    case "-vpath":
                        VirtualPath = option[1];
                        break;
                    case "-ppath":
                        PhysicalPath = option[1];
                        break;
                    case "-mvc":
                        // int.Parse throws FormatException on a non-numeric value, and Main
                        // reports it as ERROR.
                        MVCFramework = int.Parse(option[1]);
                        break;
                    case "-runmode":
                        RunMode = int.Parse(option[1]);
                        break;
                    case "-h":
                        return ExitCodes.SHOW_HELP;
                    default:
                        return ExitCodes.SHOW_HELP;
                }
            }
            // An empty -net= is treated like no -net, and -mvc=0 also ends up as MVC 4.
            if (String.IsNullOrEmpty(DotNetFramework)) DotNetFramework = "v4.0";
            if (MVCFramework == 0) MVCFramework = 4;
            return ExitCodes.OK;
        }
    }
}
