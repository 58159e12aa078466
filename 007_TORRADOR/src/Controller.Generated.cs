using System.Web.Mvc;

#pragma warning disable 1591

[System.Diagnostics.DebuggerNonUserCode()]
[System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
public class T4MVC_System_Web_Mvc_ActionResult : System.Web.Mvc.ActionResult, System.Web.Mvc.IT4MVCActionResult {
    public T4MVC_System_Web_Mvc_ActionResult(string area, string controller, string action, string protocol = null) {
        this.InitMVCT4Result(area, controller, action, protocol);
    }

    public override void ExecuteResult(System.Web.Mvc.ControllerContext context) {}

    public string Controller { get; set; }
    public string Action { get; set; }
    public string Protocol { get; set; }
    public System.Web.Routing.RouteValueDictionary RouteValueDictionary { get; set; }
}
[System.Diagnostics.DebuggerNonUserCode()]
[System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
public class T4MVC_System_Web_Mvc_ViewResult : System.Web.Mvc.ViewResult, System.Web.Mvc.IT4MVCActionResult {
    public T4MVC_System_Web_Mvc_ViewResult(string area, string controller, string action, string protocol = null) {
        this.InitMVCT4Result(area, controller, action, protocol);
    }

    public string Controller { get; set; }
    public string Action { get; set; }
    public string Protocol { get; set; }
    public System.Web.Routing.RouteValueDictionary RouteValueDictionary { get; set; }
}

[System.Diagnostics.DebuggerNonUserCode()]
[System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
public class T4MVC_System_Web_Mvc_JsonResult : System.Web.Mvc.JsonResult, System.Web.Mvc.IT4MVCActionResult {
    public T4MVC_System_Web_Mvc_JsonResult(string area, string controller, string action, string protocol = null) {
        this.InitMVCT4Result(area, controller, action, protocol);
    }

    public string Controller { get; set; }
    public string Action { get; set; }
    public string Protocol { get; set; }
    public System.Web.Routing.RouteValueDictionary RouteValueDictionary { get; set; }
}

[System.Diagnostics.DebuggerNonUserCode()]
[System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
public class T4MVC_System_Web_Mvc_ContentResult : System.Web.Mvc.ContentResult, System.Web.Mvc.IT4MVCActionResult {
    public T4MVC_System_Web_Mvc_ContentResult(string area, string controller, string action, string protocol = null) {
        this.InitMVCT4Result(area, controller, action, protocol);
    }

    public string Controller { get; set; }
    public string Action { get; set; }
    public string Protocol { get; set; }
    public System.Web.Routing.RouteValueDictionary RouteValueDictionary { get; set; }
}
#pragma warning restore 1591
