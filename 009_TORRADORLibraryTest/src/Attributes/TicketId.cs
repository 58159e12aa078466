namespace TORRADOR.Library.Test.Attributes
{
    /// <summary>
    /// Ticket numbers that TicketAttribute's ID names.
    /// </summary>
    public static class TicketId
    {
        public const int AddingReminderService = 8;
        public const int ShowWeeklyAndMonthlyReminders = 17;
    }
}
