#pragma warning disable 1591
#region T4MVC

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Web.Hosting;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace System.Web.Mvc {
    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public static class T4Extensions {
        public static MvcHtmlString ActionLink(this HtmlHelper htmlHelper, string linkText, ActionResult result, object htmlAttributes = null) {
            return htmlHelper.RouteLink(linkText, result.GetRouteValueDictionary(), new RouteValueDictionary(htmlAttributes));
        }

        public static MvcForm BeginForm(this HtmlHelper htmlHelper, ActionResult result, FormMethod formMethod = FormMethod.Post, object htmlAttributes = null) {
            var callInfo = result.GetT4MVCResult();
            return htmlHelper.BeginForm(callInfo.Action, callInfo.Controller, callInfo.RouteValueDictionary, formMethod, new RouteValueDictionary(htmlAttributes));
        }

        public static string Action(this UrlHelper urlHelper, ActionResult result) {
            return urlHelper.RouteUrl(result.GetRouteValueDictionary());
        }

        public static RouteValueDictionary GetRouteValueDictionary(this ActionResult result) {
            return result.GetT4MVCResult().RouteValueDictionary;
        }

        public static IT4MVCActionResult GetT4MVCResult(this ActionResult result) {
            var t4MVCResult = result as IT4MVCActionResult;
            if (t4MVCResult == null) {
                throw new InvalidOperationException("T4MVC was called incorrectly. You may need to force it to regenerate by right clicking on T4MVC.tt and choosing Run Custom Tool");
            }
            return t4MVCResult;
        }

        /// <summary>
        /// Fills in a T4MVC result's controller, action and route values.
        /// </summary>
        public static void InitMVCT4Result(this IT4MVCActionResult result, string area, string controller, string action, string protocol = null) {
            dynamic callInfo = result;
            callInfo.Controller = controller;
            callInfo.Action = action;
            callInfo.RouteValueDictionary = new RouteValueDictionary { { "Area", area ?? "" }, { "Controller", controller }, { "Action", action } };
            if (protocol != null) {
                callInfo.Protocol = protocol;
            }
        }

        public static bool FileExists(string virtualPath) {
            if (!HostingEnvironment.IsHosted) return false;
            string filePath = HostingEnvironment.MapPath(virtualPath);
            return IO.File.Exists(filePath);
        }
    }

    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public static class ModelUnbinderHelpers {
        /// <summary>
        /// Adds an action parameter to the route values; a null value is left out.
        /// </summary>
        public static void AddRouteValues(RouteValueDictionary routeValueDictionary, string routeName, object routeValue) {
            if (routeValue != null) {
                routeValueDictionary[routeName] = routeValue;
            }
        }
    }
}

#endregion T4MVC
#pragma warning restore 1591
