namespace Links {
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public static class Etc {
        private const string URLPATH = "~/Etc";

        public static string Url() {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH);
        }

        public static string Url(string fileName) {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH + '/' + fileName);
        }

        public readonly static string castle_config = Url("castle.config");
        public readonly static string elmah_config = Url("elmah.config");
        public readonly static string log4net_config = Url("log4net.config");
        public readonly static string mkmdb_vbs = Url("mkmdb.vbs");
        public readonly static string scriptElmah_sql = Url("scriptElmah.sql");
        [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public static class MailTemplates {
            private const string URLPATH = "~/Etc/MailTemplates";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + '/' + fileName);
            }

            public readonly static string reset_password_format = Url("reset_password.format");
            public readonly static string verify_user_format = Url("verify_user.format");
        }
        [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public static class SqlDB {
            private const string URLPATH = "~/Etc/SqlDB";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + '/' + fileName);
            }

            public readonly static string _1dbDrop_sql = Url("1dbDrop.sql");
            public readonly static string _2dbMaster_sql = Url("2dbMaster.sql");
            public readonly static string aCreate_sql = Url("aCreate.sql");
            public readonly static string bUsers_sql = Url("bUsers.sql");
            public readonly static string cCategories_sql = Url("cCategories.sql");
            public readonly static string dUsersCategories_sql = Url("dUsersCategories.sql");
            public readonly static string eExpenses_sql = Url("eExpenses.sql");
            public readonly static string fDbConstraints_sql = Url("fDbConstraints.sql");
            public readonly static string gufn_sql = Url("gufn.sql");
            public readonly static string husp_sql = Url("husp.sql");
            public readonly static string iElmah_sql = Url("iElmah.sql");
            public readonly static string jDbData_sql = Url("jDbData.sql");
        }
    }
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public static class Logs {
        private const string URLPATH = "~/Logs";

        public static string Url() {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH);
        }

        public static string Url(string fileName) {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH + '/' + fileName);
        }

        public readonly static string Elmah_mdb = Url("Elmah.mdb");
        public readonly static string readme_txt = Url("readme.txt");
    }
}

internal static class T4MVCHelpers {
    // You can change the ProcessVirtualPath method to modify the path that gets returned to the client.
    private static string ProcessVirtualPathDefault(string virtualPath) {
        // The path that comes in starts with ~/ and must first be made absolute
        string path = System.Web.VirtualPathUtility.ToAbsolute(virtualPath);

        return path;
    }
    public static bool IsProduction() {
        return (System.Web.HttpContext.Current != null) && !System.Web.HttpContext.Current.IsDebuggingEnabled;
    }

    // Calling this delegate changes the ProcessVirtualPathDefault to also change all constants/readonlys
    public static System.Func<string, string> ProcessVirtualPath = ProcessVirtualPathDefault;
}
