/*
 * Enumerates Day, Month and Year, with default values 0, 1 and 2.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.Shared
{
    public enum SpendListType
    {
        Day,
        Month,
        Year
    }
}
