namespace TORRADOR.ExpenseLogger.WebUI.Models.Reminders
{
    /// <summary>
    /// How many days the reminders page shows: the day, its week (Sunday to Saturday) or its month.
    /// </summary>
    public static class RemindersDisplayMode
    {
        public const int Daily = 0;
        public const int Weekly = 1;
        public const int Monthly = 2;
    }
}
