// Stand-in for the WebExtras library's Bootstrap message kinds (no registry here serves
// WebExtras): the kinds of alert a page shows a message in.
namespace WebExtras.Mvc.Bootstrap
{
    public enum ActionMessageType
    {
        Success,
        Warning,
        Error
    }
}
