using System.Collections.Generic;

namespace TORRADOR.Library.Constants
{
    public sealed class DotNet
    {
        public enum Framework
        {
            v2_0,
            v3_5,
            v4_0
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively by the default comparer, so "V2.0" or "
        /// 4.0" miss; no "3" or "4" alias exists, unlike "2".
        /// </summary>
        public static Dictionary<string, Framework> FrameworkReverseLookUp = new Dictionary<string, Framework>()
        {
            {"2",    Framework.v2_0},
            {"v2",   Framework.v2_0},
            {"2.0",  Framework.v2_0},
            {"v2.0", Framework.v2_0},
            {"3.5",  Framework.v3_5},
            {"v3.5", Framework.v3_5},
            {"4.0",  Framework.v4_0},
            {"v4.0", Framework.v4_0}
        };

        /// <summary>
        /// Gives one canonical label per version, so "2" read back writes as "v2.0".
        /// </summary>
        public static Dictionary<Framework, string> FrameworkLookup = new Dictionary<Framework, string>()
        {
            {Framework.v2_0, "v2.0"},
            {Framework.v3_5, "v3.5"},
            {Framework.v4_0, "v4.0"}
        };
    }
}
