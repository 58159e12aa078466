// Plain stand-in for the reCAPTCHA library (a captcha is an outside service no registry here
// serves, and these machines reach no network): the control renders one answer field, and the
// validator accepts any answer that is not empty. Keys are kept but never sent anywhere.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Recaptcha
{
    public class RecaptchaControl : WebControl
    {
        public const string ResponseField = "recaptcha_response_field";

        public string Theme { get; set; }
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recaptcha " + Theme);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.For, ResponseField);
            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write("Type any word to show you are human (captcha stand-in)");
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ResponseField);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, ResponseField);
            writer.AddAttribute("autocomplete", "off");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
    }

    public class RecaptchaResponse
    {
        public bool IsValid { get; set; }
    }

    public class RecaptchaValidator
    {
        public string PrivateKey { get; set; }
        public string RemoteIP { get; set; }
        public string Challenge { get; set; }
        public string Response { get; set; }

        public RecaptchaResponse Validate()
        {
            return new RecaptchaResponse { IsValid = !string.IsNullOrWhiteSpace(Response) };
        }
    }
}
