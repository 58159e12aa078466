namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// View model for the home screen of statistics views
    /// </summary>
    public class HomeViewModel : StatisticsBaseViewModel
    {
        /// <summary>
        /// Average statistics for the current year (based on today)
        /// </summary>
        public AverageStatisticsViewModel AvgStatsCurrentYear
        {
            // Current-year figures are based on today, not on the Year the user picked.
            get;
            set;
        }

        /// <summary>
        /// Average statistics for the history of data entered by user.
        /// </summary>
        public AverageStatisticsViewModel AvgStatsOverall
        {
            get;
            set;
        }
    }
}
