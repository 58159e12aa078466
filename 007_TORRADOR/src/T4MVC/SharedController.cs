using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Web.Routing;
using T4MVC;
namespace T4MVC {
    public class SharedController {
        [GeneratedCodeAttribute("T4MVC", "2.0"), DebuggerNonUserCodeAttribute()]
        public SharedController.ViewNames Views {
            get {
                return s_views;
            }
        }
        
        static readonly SharedController.ViewNames s_views = new SharedController.ViewNames();
        
        [GeneratedCodeAttribute("T4MVC", "2.0"), DebuggerNonUserCodeAttribute()]
        public class ViewNames {
            
            public readonly string _CommonCSS = "~/Views/Shared/_CommonCSS.cshtml";
            public readonly string _CommonScripts = "~/Views/Shared/_CommonScripts.cshtml";
            public readonly string _ConfirmDeleteScript = "~/Views/Shared/_ConfirmDeleteScript.cshtml";
            public readonly string _FlotScripts = "~/Views/Shared/_FlotScripts.cshtml";
            public readonly string _Layout = "~/Views/Shared/_Layout.cshtml";
            public readonly string _SearchTable = "~/Views/Shared/_SearchTable.cshtml";
            public readonly string Error = "~/Views/Shared/Error.cshtml";
            
            public SharedController.ViewNames._DisplayTemplates DisplayTemplates {
                get {
                    return s_DisplayTemplates;
                }
            }
            
            static readonly SharedController.ViewNames._DisplayTemplates s_DisplayTemplates = new SharedController.ViewNames._DisplayTemplates();

            public class _DisplayTemplates {
                public readonly string DateTime = "DateTime";
            }
        }
    }
}
