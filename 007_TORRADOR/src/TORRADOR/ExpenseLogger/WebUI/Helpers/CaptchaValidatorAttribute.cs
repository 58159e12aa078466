using System.Web.Mvc;
using Recaptcha;

namespace TORRADOR.ExpenseLogger.WebUI.Helpers
{
    /// <summary>
    /// Checks the posted captcha answer and hands the verdict to the action's captchaValid
    /// parameter.
    /// </summary>
    public class CaptchaValidatorAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            var validator = new RecaptchaValidator
            {
                PrivateKey = @"YOUR_RECAPTCHA_PRIVATE_KEY",
                RemoteIP = request.UserHostAddress,
                Challenge = request.Form["recaptcha_challenge_field"],
                Response = request.Form[RecaptchaControl.ResponseField]
            };
            // The action needs a bool parameter named captchaValid; this verdict replaces whatever
            // model binding put there.
            filterContext.ActionParameters["captchaValid"] = validator.Validate().IsValid;
            base.OnActionExecuting(filterContext);
        }
    }
}
