// Stand-in for the WebExtras library's controller extensions (no registry here serves
// WebExtras), as the web app's controllers call them.
using System.IO;
using System.Web.Mvc;
using System.Web.Routing;
using WebExtras.Mvc.Bootstrap;

namespace WebExtras.Mvc.Core
{
    /// <summary>
    /// Results that carry a message for the next page to show (the layout shows it in an alert
    /// of its kind), and partial views rendered to HTML.
    /// </summary>
    public static class ControllerExtensions
    {
        public const string MessageKey = "ActionMessage";
        public const string MessageTypeKey = "ActionMessageType";

        public static RedirectToRouteResult RedirectToAction(this Controller controller, ActionResult result, string message, params object[] args)
        {
            return controller.RedirectToAction(result, string.Format(message, args), ActionMessageType.Success);
        }

        public static RedirectToRouteResult RedirectToAction(this Controller controller, ActionResult result, string message, ActionMessageType messageType)
        {
            SetMessage(controller, message, messageType);
            // result is the web app's T4MVC result, which carries the action's route values.
            var routeValues = (RouteValueDictionary)result.GetType().GetProperty("RouteValueDictionary").GetValue(result, null);
            return new RedirectToRouteResult(routeValues);
        }

        public static ViewResult View(this Controller controller, string viewName, object model, string message, ActionMessageType messageType = ActionMessageType.Success)
        {
            SetMessage(controller, message, messageType);
            controller.ViewData.Model = model;
            return new ViewResult { ViewName = viewName, ViewData = controller.ViewData, TempData = controller.TempData };
        }

        public static MvcHtmlString GetRenderedPartialView(this Controller controller, string viewName, object model)
        {
            controller.ViewData.Model = model;
            using (var writer = new StringWriter())
            {
                ViewEngineResult found = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                var context = new ViewContext(controller.ControllerContext, found.View, controller.ViewData, controller.TempData, writer);
                found.View.Render(context, writer);
                found.ViewEngine.ReleaseView(controller.ControllerContext, found.View);
                return MvcHtmlString.Create(writer.ToString());
            }
        }

        private static void SetMessage(Controller controller, string message, ActionMessageType messageType)
        {
            controller.TempData[MessageKey] = message;
            controller.TempData[MessageTypeKey] = messageType;
        }
    }
}
