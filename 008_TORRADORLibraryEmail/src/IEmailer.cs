/*
 * Defines the emailer contract: sending a message, locating templates, and reading one by type.
 */
namespace TORRADOR.Library.Email
{
    public interface IEmailer
    {
        string EmailTemplatesLocation { get; }
        string SystemEmailAddress { get; }
        bool SendMail(string toAddress, string subject, string message);
        string GetTemplate(EmailTemplates emailType);
    }
}
