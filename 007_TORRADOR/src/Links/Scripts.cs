#pragma warning disable 1591
#region T4MVC

namespace Links {
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public static class Scripts {
        const string URLPATH = "~/Scripts";

        public static string Url() {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH);
        }

        public static string Url(string fileName) {
            return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class Custom {
            const string URLPATH = "~/Scripts/Custom";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string checkUsability_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/checkUsability.msajax.min.js")? Url("checkUsability.msajax.min.js") : Url("checkUsability.msajax.js");
            public static readonly string checkUsability_min_js = Url("checkUsability.min.js");
            public static readonly string generateReportOutputOptions_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/generateReportOutputOptions.msajax.min.js")? Url("generateReportOutputOptions.msajax.min.js") : Url("generateReportOutputOptions.msajax.js");
            public static readonly string generateReportOutputOptions_min_js = Url("generateReportOutputOptions.min.js");
            public static readonly string jquery_mssqldb_setup_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jquery.mssqldb.setup.msajax.min.js")? Url("jquery.mssqldb.setup.msajax.min.js") : Url("jquery.mssqldb.setup.msajax.js");
            public static readonly string jquery_mssqldb_setup_min_js = Url("jquery.mssqldb.setup.min.js");
            public static readonly string jquery_passwordMatch_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jquery.passwordMatch.msajax.min.js")? Url("jquery.passwordMatch.msajax.min.js") : Url("jquery.passwordMatch.msajax.js");
            public static readonly string jquery_passwordMatch_min_js = Url("jquery.passwordMatch.min.js");
            public static readonly string jquery_showCustomGraph_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jquery.showCustomGraph.msajax.min.js")? Url("jquery.showCustomGraph.msajax.min.js") : Url("jquery.showCustomGraph.msajax.js");
            public static readonly string jquery_showCustomGraph_min_js = Url("jquery.showCustomGraph.min.js");
            public static readonly string jquery_showNumericStats_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jquery.showNumericStats.msajax.min.js")? Url("jquery.showNumericStats.msajax.min.js") : Url("jquery.showNumericStats.msajax.js");
            public static readonly string jquery_showNumericStats_min_js = Url("jquery.showNumericStats.min.js");
            public static readonly string jscript_queryString_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jscript.queryString.msajax.min.js")? Url("jscript.queryString.msajax.min.js") : Url("jscript.queryString.msajax.js");
            public static readonly string jscript_queryString_min_js = Url("jscript.queryString.min.js");
            public static readonly string jscript_string_extra_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Custom/jscript.string.extra.msajax.min.js")? Url("jscript.string.extra.msajax.min.js") : Url("jscript.string.extra.msajax.js");
            public static readonly string jscript_string_extra_min_js = Url("jscript.string.extra.min.js");
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class JQuery {
            const string URLPATH = "~/Scripts/JQuery";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string jquery_1_4_4_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery-1.4.4.msajax.min.js")? Url("jquery-1.4.4.msajax.min.js") : Url("jquery-1.4.4.msajax.js");
            public static readonly string jquery_1_4_4_min_js = Url("jquery-1.4.4.min.js");
            public static readonly string jquery_ui_1_8_6_custom_min_js = Url("jquery-ui-1.8.6.custom.min.js");
            public static readonly string jquery_corner_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.corner.msajax.min.js")? Url("jquery.corner.msajax.min.js") : Url("jquery.corner.msajax.js");
            public static readonly string jquery_corner_min_js = Url("jquery.corner.min.js");
            public static readonly string jquery_curvedlines_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.curvedlines.msajax.min.js")? Url("jquery.curvedlines.msajax.min.js") : Url("jquery.curvedlines.msajax.js");
            public static readonly string jquery_curvedlines_min_js = Url("jquery.curvedlines.min.js");
            public static readonly string jquery_dataTables_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.dataTables.msajax.min.js")? Url("jquery.dataTables.msajax.min.js") : Url("jquery.dataTables.msajax.js");
            public static readonly string jquery_dataTables_min_js = Url("jquery.dataTables.min.js");
            public static readonly string jquery_flot_dashes_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.flot.dashes.msajax.min.js")? Url("jquery.flot.dashes.msajax.min.js") : Url("jquery.flot.dashes.msajax.js");
            public static readonly string jquery_flot_dashes_min_js = Url("jquery.flot.dashes.min.js");
            public static readonly string jquery_flot_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.flot.msajax.min.js")? Url("jquery.flot.msajax.min.js") : Url("jquery.flot.msajax.js");
            public static readonly string jquery_flot_min_js = Url("jquery.flot.min.js");
            public static readonly string jquery_flot_valuelabels_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.flot.valuelabels.msajax.min.js")? Url("jquery.flot.valuelabels.msajax.min.js") : Url("jquery.flot.valuelabels.msajax.js");
            public static readonly string jquery_flot_valuelabels_min_js = Url("jquery.flot.valuelabels.min.js");
            public static readonly string jquery_passwordStrengthMeter_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.passwordStrengthMeter.msajax.min.js")? Url("jquery.passwordStrengthMeter.msajax.min.js") : Url("jquery.passwordStrengthMeter.msajax.js");
            public static readonly string jquery_passwordStrengthMeter_min_js = Url("jquery.passwordStrengthMeter.min.js");
            public static readonly string jquery_qtip_1_0_0_rc3_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jquery.qtip-1.0.0-rc3.msajax.min.js")? Url("jquery.qtip-1.0.0-rc3.msajax.min.js") : Url("jquery.qtip-1.0.0-rc3.msajax.js");
            public static readonly string jquery_qtip_1_0_0_rc3_min_js = Url("jquery.qtip-1.0.0-rc3.min.js");
            public static readonly string jscript_dateformat_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/JQuery/jscript.dateformat.msajax.min.js")? Url("jscript.dateformat.msajax.min.js") : Url("jscript.dateformat.msajax.js");
            public static readonly string jscript_dateformat_min_js = Url("jscript.dateformat.min.js");
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class Microsoft {
            const string URLPATH = "~/Scripts/Microsoft";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string MicrosoftAjax_debug_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftAjax.debug.msajax.min.js")? Url("MicrosoftAjax.debug.msajax.min.js") : Url("MicrosoftAjax.debug.msajax.js");
            public static readonly string MicrosoftAjax_debug_min_js = Url("MicrosoftAjax.debug.min.js");
            public static readonly string MicrosoftAjax_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftAjax.msajax.min.js")? Url("MicrosoftAjax.msajax.min.js") : Url("MicrosoftAjax.msajax.js");
            public static readonly string MicrosoftAjax_min_js = Url("MicrosoftAjax.min.js");
            public static readonly string MicrosoftMvcAjax_debug_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftMvcAjax.debug.msajax.min.js")? Url("MicrosoftMvcAjax.debug.msajax.min.js") : Url("MicrosoftMvcAjax.debug.msajax.js");
            public static readonly string MicrosoftMvcAjax_debug_min_js = Url("MicrosoftMvcAjax.debug.min.js");
            public static readonly string MicrosoftMvcAjax_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftMvcAjax.msajax.min.js")? Url("MicrosoftMvcAjax.msajax.min.js") : Url("MicrosoftMvcAjax.msajax.js");
            public static readonly string MicrosoftMvcAjax_min_js = Url("MicrosoftMvcAjax.min.js");
            public static readonly string MicrosoftMvcValidation_debug_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftMvcValidation.debug.msajax.min.js")? Url("MicrosoftMvcValidation.debug.msajax.min.js") : Url("MicrosoftMvcValidation.debug.msajax.js");
            public static readonly string MicrosoftMvcValidation_debug_min_js = Url("MicrosoftMvcValidation.debug.min.js");
            public static readonly string MicrosoftMvcValidation_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Microsoft/MicrosoftMvcValidation.msajax.min.js")? Url("MicrosoftMvcValidation.msajax.min.js") : Url("MicrosoftMvcValidation.msajax.js");
            public static readonly string MicrosoftMvcValidation_min_js = Url("MicrosoftMvcValidation.min.js");
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public static class Other {
            const string URLPATH = "~/Scripts/Other";

            public static string Url() {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH);
            }

            public static string Url(string fileName) {
                return T4MVCHelpers.ProcessVirtualPath(URLPATH + "/" + fileName);
            }

            public static readonly string excanvas_msajax_js = T4MVCHelpers.IsProduction() && T4Extensions.FileExists("~/Scripts/Other/excanvas.msajax.min.js")? Url("excanvas.msajax.min.js") : Url("excanvas.msajax.js");
            public static readonly string excanvas_min_js = Url("excanvas.min.js");
        }
    }

}

#endregion T4MVC

#pragma warning restore 1591
