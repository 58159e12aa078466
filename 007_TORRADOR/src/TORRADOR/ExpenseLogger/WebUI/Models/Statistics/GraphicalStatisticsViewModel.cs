using System.Collections.Generic;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Statistics
{
    /// <summary>
    /// View model to show the graphical statistics
    /// </summary>
    public class GraphicalStatisticsViewModel : StatisticsBaseViewModel
    {
        /// <summary>
        /// List of categories user is viewing chart for
        /// </summary>
        public IEnumerable<CheckBox> Categories { get; set; }
    }
}
