/*
 * Names the email templates; each maps to a lowercase template file.
 */
namespace TORRADOR.Library.Email
{
    public enum EmailTemplates
    {
        VERIFY_USER,
        RESET_PASSWORD,
        REMINDER
    }
}
