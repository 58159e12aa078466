/*
 * Declares a settings contract with a settable array of currency strings.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    public interface IControllerSettings
    {
        string[] AvailableCurrencies { get; set; }
    }
}
