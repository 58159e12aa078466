/*
 * Result codes from parsing and from each check; Main casts them to int as the process exit code
 * and turns SHOW_HELP into OK.
 */
namespace TORRADOR.Library.IISAppSetup
{
    public enum ExitCodes
    {
        OK                   = 0,
        ERROR                = 1,
        IIS_NOT_FOUND        = 2,
        ASPNET_NOT_FOUND     = 3,
        ASPNETMVC_NOT_FOUND  = 4,
        INVALID_ARGS         = 5,
        SHOW_HELP            = 6,
        MSSQLSERVER_NOT_FOUND = 7
    }
}
