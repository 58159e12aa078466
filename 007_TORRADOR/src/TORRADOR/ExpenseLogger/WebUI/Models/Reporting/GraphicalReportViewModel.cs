using System.Collections.Generic;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reporting
{
    public class GraphicalReportViewModel : ReportViewModel
    {
        /// <summary>
        /// The category check boxes, in addition to what ReportViewModel carries.
        /// </summary>
        public List<CheckBox> CategoryCheckBoxes { get; set; }
    }
}
