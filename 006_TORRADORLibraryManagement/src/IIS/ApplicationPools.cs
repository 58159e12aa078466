namespace TORRADOR.Library.Management.IIS
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Supported Application Pools to add to IIS
    /// </summary>
    public sealed class ApplicationPools
    {
        /// <summary>
        /// Enum that lists all the supported Application Pools
        /// </summary>
        public enum AppPools
        {
            /// <summary>
            /// The names mirror the keys of AppPoolMappings; every member needs an entry there or
            /// lookups throw KeyNotFoundException.
            /// </summary>
            ASPNET_2_0_INTEGRATED,
            ASPNET_2_0_CLASSIC,
            ASPNET_3_5_INTEGRATED,
            ASPNET_3_5_CLASSIC,
            ASPNET_4_0_INTEGRATED,
            ASPNET_4_0_CLASSIC,
            /// <summary>
            /// The two DEFAULT members map to the pools that ship with IIS rather than to a
            /// specific runtime version.
            /// </summary>
            DEFAULT_CLASSIC,
            DEFAULT_INTEGRATED
        }

        /// <summary>
        /// A dictionary that maps the app pool's enum to its display name in the IIS management console
        /// </summary>
        public static Dictionary<AppPools, string> AppPoolMappings = new Dictionary<AppPools, string>
        {
            {AppPools.ASPNET_2_0_INTEGRATED,"ASP.NET v2.0"},
            {AppPools.ASPNET_2_0_CLASSIC,"ASP.NET v2.0 Classic"},
            {AppPools.ASPNET_3_5_INTEGRATED,"ASP.NET v3.5"},
            {AppPools.ASPNET_3_5_CLASSIC,"ASP.NET v3.5 Classic"},
            {AppPools.ASPNET_4_0_INTEGRATED,"ASP.NET v4.0"},
            {AppPools.ASPNET_4_0_CLASSIC,"ASP.NET v4.0 Classic"},
            {AppPools.DEFAULT_CLASSIC,"Classic .NET AppPool"},
            {AppPools.DEFAULT_INTEGRATED,"DefaultAppPool"}
        };
    }
}
