/*
 * Holds report inputs: from and to dates kept as strings, a category list, report type and
 * description strings, and a ClubbedResult flag.
 */
using System.Web.Mvc;
using System.Collections.Generic;

using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Reporting
{
    public class ReportViewModel
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public IEnumerable<Category> Categories { get; set; }
        public string ReportType { get; set; }
        public string Description { get; set; }
        public bool ClubbedResult { get; set; }
    }

    /// <summary>
    /// Adds no members, so it differs from ReportViewModel only by its type.
    /// </summary>
    public class TabularReportViewModel : ReportViewModel
    {
    }
}
