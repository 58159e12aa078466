namespace TORRADOR.Library.Management.Database
{
    using TORRADOR.Library.Test.Attributes;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Microsoft SQL Server - product version
    /// </summary>
    [Ticket(ID = 4, Summary = "Make IIS setup utility more versatile")]
    public sealed class MSSqlServerVersion
    {
        /// <summary>
        /// Lists all versions of Microsoft SQL Server
        /// </summary>
        public enum Version
        {
            /// <summary>
            /// UNKNOWN is -1, so default(Version), which is 0, is not a named member.
            /// </summary>
            UNKNOWN = -1,

            /// <summary>
            /// Names encode the major and minor version from the registry, as built by
            /// GetMSSqlServerVersion.
            /// </summary>
            v9_00 = 1,
            v10_00 = 2,
            v10_50 = 3
        }

        /// <summary>
        /// Dictionary that maps enum to product name
        /// </summary>
        public static Dictionary<Version, string> VersionLookup = new Dictionary<Version, string>
        {
            { Version.UNKNOWN, "No Microsoft SQL Server found" },
            {Version.v9_00,"Microsoft SQL Server 2005"},
            {Version.v10_00,"Microsoft SQL Server 2008"},
            {Version.v10_50,"Microsoft SQL Server 2008 R2"}
        };

        /// <summary>
        /// Class constructor
        /// </summary>
        public MSSqlServerVersion()
        {

        }
    }
}
