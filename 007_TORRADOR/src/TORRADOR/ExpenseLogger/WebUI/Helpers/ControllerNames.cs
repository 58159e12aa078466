namespace TORRADOR.ExpenseLogger.WebUI.Helpers
{
    /// <summary>
    /// The controllers whose tabs the layout shows.
    /// </summary>
    public enum ControllerNames
    {
        Account,
        Expenses,
        Statistics,
        Reporting,
        Reminders,
        RecurringExpenses,
        Options,
        Setup,
        About
    }
}
