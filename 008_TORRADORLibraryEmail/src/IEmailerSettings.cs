/*
 * Read-only view of the SMTP, template and logging values that Emailer needs when it is
 * constructed and when it sends.
 */
namespace TORRADOR.Library.Email
{
    public interface IEmailerSettings
    {
        string LogDirectory { get; }
        string TemplatesLocation { get; }
        string Webmaster { get; }
        string SystemEmail { get; }
        string SmtpUsername { get; }
        string SmtpPassword { get; }
        string SmtpHost { get; }
        int SmtpPort { get; }
    }
}
