using System;
using System.Collections.Generic;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reporting
{
    public class GenerateReportViewModel
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// One check box per category offered for the report.
        /// </summary>
        public List<CheckBox> Categories { get; set; }
        public List<SelectListItem> ReportTypes { get; set; }
    }
}
