using System;
using System.Web;
using System.CodeDom.Compiler;
using System.Web.Mvc;
using System.Web.Routing;
using T4MVC;

namespace System.Web.Mvc {
    [GeneratedCode("T4MVC", "2.0")]
    public interface IT4MVCActionResult {
        string Controller { get; }
        string Action { get; }
        RouteValueDictionary RouteValueDictionary { get; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_ActionResult : ActionResult, IT4MVCActionResult {
        public T4MVC_ActionResult(string area, string controller, string action) {
            if (area == null) area = "";
            RouteValueDictionary = new RouteValueDictionary();
            RouteValueDictionary.Add("area", area);
            Controller = controller;
            RouteValueDictionary.Add("controller", controller);
            Action = action;
            RouteValueDictionary.Add("action", action);
        }

        public override void ExecuteResult(ControllerContext context) { }

        public string Controller { get; private set; }
        public string Action { get; private set; }
        public RouteValueDictionary RouteValueDictionary { get; private set; }
    }
}

#pragma warning restore 1591
