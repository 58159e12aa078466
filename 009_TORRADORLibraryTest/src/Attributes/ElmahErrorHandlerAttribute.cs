/*
 * Logs to Elmah every exception that the base MVC error handler marks as handled, after the base
 * handler has processed it.
 */
namespace TORRADOR.Library.Test.Attributes
{
    using Elmah;
    using System.Web.Mvc;

    public class ElmahErrorHandlerAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            base.OnException(filterContext);
            if (filterContext.ExceptionHandled)
            {
                ErrorSignal.FromCurrentContext().Raise(filterContext.Exception);
            }
        }
    }
}
