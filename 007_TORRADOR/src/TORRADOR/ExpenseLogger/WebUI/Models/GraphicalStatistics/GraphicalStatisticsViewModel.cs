/*
 * Plain data holder for a graphical statistics view: the year to show, the years offered for
 * choosing, and category checkboxes; it has no logic of its own.
 */
using System.Collections.Generic;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.GraphicalStatistics
{
    public class GraphicalStatisticsViewModel
    {
        public int YearToDisplay { get; set; }
        public List<int> AvailableYears { get; set; }
        public IEnumerable<CheckBox> Categories { get; set; }
    }
}
