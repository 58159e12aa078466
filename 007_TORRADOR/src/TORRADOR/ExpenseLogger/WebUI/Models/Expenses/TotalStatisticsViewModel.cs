/*
 * Groups spending figures as doubles: today, actual and projected spend for this month and this
 * year, and a grand total. Two strings carry a status image and its tip text.
 */
using System.Web;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Expenses
{
    public class TotalStatisticsViewModel
    {
        public double Today { get; set; }
        public string StatusImage { get; set; }
        public string StatusImageTip { get; set; }
        public double ProjectedSpendThisMonth { get; set; }
        public double ActualSpendThisMonth { get; set; }
        public double ProjectedSpendThisYear { get; set; }
        public double ActualSpendThisYear { get; set; }
        public double GrandTotal { get; set; }
    }
}
