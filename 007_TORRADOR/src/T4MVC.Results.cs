#pragma warning disable 1591
#region T4MVC

using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

using TORRADOR.ExpenseLogger.WebUI.Controllers;


[GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
public class T4MVC_JsonResult : System.Web.Mvc.JsonResult, IT4MVCActionResult
{
    public T4MVC_JsonResult(string area, string controller, string action): base() {
        this.InitMVCT4Result(area, controller, action);
    }

    public string Controller { get; set; }
    public string Action { get; set; }
    public RouteValueDictionary RouteValueDictionary { get; set; }
}

#endregion T4MVC

#pragma warning restore 1591
