/*
 * Renders a reCAPTCHA web-forms control as an HTML string, so MVC views can emit the captcha
 * markup through an HtmlHelper extension call.
 */
using System.IO;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Recaptcha;

namespace TORRADOR.ExpenseLogger.WebUI.Helpers
{
	public static class ReCaptchaHelperExtension
    {
        public static MvcHtmlString GenerateCaptcha(this HtmlHelper htmlHelper)
        {
            var captcha = new RecaptchaControl
            {
                ID = "recaptcha",
                Width = Unit.Pixel(50),
                Theme = "clean",
                PublicKey = @"YOUR_RECAPTCHA_PUBLIC_KEY",
                PrivateKey = @"YOUR_RECAPTCHA_PRIVATE_KEY"
            };
            // The control renders into an in-memory StringWriter, whose accumulated text becomes
            // the returned markup.
            var htmlWriter = new System.Web.UI.HtmlTextWriter(new StringWriter());
            captcha.RenderControl(htmlWriter);
            return MvcHtmlString.Create(htmlWriter.InnerWriter.ToString());
        }
    }
}
