/*
 * Holds a single Name string for the view shown after verification.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    public class VerifySuccessViewModel
    {
        public string Name { get; set; }
    }
}
