#pragma warning disable 1591
#region T4MVC

using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

using TORRADOR.ExpenseLogger.WebUI.Controllers;

namespace T4MVC {
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class Dummy {
        Dummy() { }
        public static Dummy Instance = new Dummy();
    }
}
#endregion T4MVC

#pragma warning restore 1591
