#pragma warning disable 1591
#region T4MVC
namespace Links {
    using System.CodeDom.Compiler;
    using System.Diagnostics;

    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public static class Content {
        private const string URLPATH = "~/Content";

        public static string Url() {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH);
        }

        public static string Url(string fileName) {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
        }

        public static readonly string Site_css = Url("Site.css");

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class Images {
            private const string URLPATH = "~/Content/Images";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string status_ok_png = Url("status_ok.png");
            public static readonly string status_over_png = Url("status_over.png");
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class Inline {
            private const string URLPATH = "~/Content/Inline";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string agpl_v3_html = Url("agpl-v3.html");
            public static readonly string cc_sa_v3_html = Url("cc-sa-v3.html");
            public static readonly string gpl_v3_html = Url("gpl-v3.html");
        }
    }
}
#endregion T4MVC
#pragma warning restore 1591
