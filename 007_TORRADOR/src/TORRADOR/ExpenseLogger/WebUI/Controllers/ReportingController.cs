/*
 * Handles the expense reporting pages. Index sends the user to database setup until
 * AppConstants.DbConfigured is true, and otherwise to the report form. The GET GenerateReport
 * action builds that form, and the POST action checks what was submitted: on errors it shows the
 * form again, and otherwise it renders the tabular or graphical report view. Those views then call
 * GetExpensesData for paged table rows or GetSeriesData for chart data, passing the dates and
 * category ids back as strings. Every action reads its data through m_repo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.Library.Test.Attributes;
using TORRADOR.ExpenseLogger.WebUI.Models.Reporting;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using log4net;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [Authorize]
    [HandleError]
    [ElmahErrorHandler]
    public partial class ReportingController : ControllerBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReportingController));

        /// <summary>
        /// Hands the repository to the base controller, which holds it as m_repo for every action
        /// here.
        /// </summary>
        public ReportingController(ISqlRepository repository)
            : base(repository) { }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [HttpGet]
        public virtual ActionResult Index()
        {
            // If this check fails, the user is sent to setup first, so no report action runs
            // against an unconfigured database through this entry point.
            if(!AppConstants.DbConfigured)
            {
                log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.ReportingController.Index: Expenses repository database is not yet configured");
                return RedirectToAction(MVC.Setup.SetupDatabase());
            }
            return RedirectToAction(Actions.GenerateReport());
        }

        [HttpGet]
        public virtual ActionResult GenerateReport()
        {
            GenerateReportViewModel model = new GenerateReportViewModel();
            model.Categories = new List<CheckBox>();
            
            // Every category is listed unchecked, sorted by Description so the order matches the
            // form shown again after a failed POST.
            foreach (var category in m_repo.AllCategories.OrderBy(f=>f.Description))
                model.Categories.Add(new CheckBox(category.Id.ToString(),category.Description, false));

            model.ReportTypes = new List<SelectListItem>();
            // The values "0" and "1" come back in the POST as ReportType, where 0 means tabular
            // and any other value graphical; Tabular starts selected.
            model.ReportTypes.Add(new SelectListItem() { Selected = true, Text = "Tabular", Value = "0" });
            model.ReportTypes.Add(new SelectListItem() { Selected = false, Text = "Graphical", Value = "1" });

            model.FromDate = DateTime.Now;
            model.ToDate = DateTime.Now;

            return View(MVC.Reporting.Views.GenerateReport,model);
        }

        [HttpPost]
        public virtual ActionResult GenerateReport(FormCollection form)
        {
            DateTime fromDate = DateTime.Parse(form["FromDate"]);
            DateTime toDate = DateTime.Parse(form["ToDate"]);
            int report = int.Parse(form["ReportType"]);
            // Graphical reports never read the clubbedResult field, so it is forced to 0; for
            // example, ReportType "1" gives 0 whatever was posted.
            int clubbedResult = report == 1 ? 0 : int.Parse(form["clubbedResult"]);
            string description = form["Description"];

            // Equal dates pass, so a single-day report is allowed.
            if (fromDate > toDate)
            {
                ModelState.AddModelError("FromDate", "From date cannot be greater than To date");
            }

            // The selected categories come back checked when the form is shown again.
            int[] categoryIds = null;
            // Checkboxes that share a name post their values joined by commas, so "3,7" means two
            // categories were selected.
            if (String.IsNullOrEmpty(form["Categories"]))
            {
                ModelState.AddModelError("Categories", "You must select atleast one category");
            }
            else
            {
                string[] splittedIds = form["Categories"].Split(',');
                // "3,7" becomes [3, 7]; each part must parse as an int.
                categoryIds = Array.ConvertAll(splittedIds, id => int.Parse(id));
            }

            // Any model error, including the two added above, shows the form again instead of a
            // report.
            if (!ModelState.IsValid)
            {
                GenerateReportViewModel model = new GenerateReportViewModel();
                model.FromDate = fromDate;
                model.ToDate = toDate;

                model.Categories = new List<CheckBox>();
                foreach (var category in m_repo.AllCategories.OrderBy(f => f.Description))
                    model.Categories.Add(categoryIds != null && categoryIds.Contains(category.Id) ? new CheckBox(category.Id.ToString(), category.Description, true) : new CheckBox(category.Id.ToString(), category.Description, false));

                model.ReportTypes = new List<SelectListItem>();
                // Only the item matching the posted report type is marked selected; a value other
                // than 0 or 1 leaves both unselected.
                model.ReportTypes.Add(report == 0 ? new SelectListItem() { Selected = true, Text = "Tabular", Value = "0" } : new SelectListItem() { Selected = false, Text = "Tabular", Value = "0" });
                model.ReportTypes.Add(report == 1 ? new SelectListItem() { Selected = true, Text = "Graphical", Value = "1" } : new SelectListItem() { Selected = false, Text = "Graphical", Value = "1" });

                return View(MVC.Reporting.Views.GenerateReport, model);
            }

            // categoryIds is set here because an empty Categories field always adds a model error
            // and returns above.
            IEnumerable<Category> categoriesRepo = m_repo.AllCategories.Where(f => categoryIds.Contains(f.Id));
            if (report == 0)
            {
                // The dates stay as the raw posted strings so the view can pass them straight on
                // to the JSON actions.
                TabularReportViewModel model = new TabularReportViewModel()
                {
                    FromDate = form["FromDate"],
                    ToDate = form["ToDate"],
                    Categories = categoriesRepo,
                    ReportType = "Tabular",
                    ClubbedResult = clubbedResult == 1,
                    Description = description,
                };

                return View(MVC.Reporting.Views.TabularReport, model);
            }
            else
            {
                // Every selected category gets a checked box, which the graphical view can use to
                // pick series.
                GraphicalReportViewModel model = new GraphicalReportViewModel()
                {
                    FromDate = form["FromDate"],
                    ToDate = form["ToDate"],
                    Categories = categoriesRepo,
                    ReportType = "Graphical",
                    ClubbedResult = clubbedResult == 1,
                    Description = description,
                    CategoryCheckBoxes = categoriesRepo.Select(c => new CheckBox(c.Id.ToString(), c.Description, true)).ToList()
                };

                return View(MVC.Reporting.Views.GraphicalReport, model);
            }
        }

        [HttpGet]
        public virtual JsonResult GetExpensesData(int iDisplayStart, int iDisplayLength, string sSearch,
            bool? bEscapeRegex, int iColumns, int iSortingCols,
            int iSortCol_0, string sSortDir_0, string sEcho, string fromDate, string toDate, string catID, bool isClubbed, string description)
        {
            DateTime fDate = DateTime.Parse(fromDate);
            DateTime tDate = DateTime.Parse(toDate);
            // catID is the comma-separated id list sent by the report view.
            string[] splittedIds = catID.Split(',');
            int[] categoryIds = Array.ConvertAll(splittedIds, id => int.Parse(id));
            string[][] displayResult = new string[1][];
            // A null description becomes empty, and an empty string is contained in every
            // description, so no text filter is applied.
            description = (description ?? String.Empty).ToLower();

            // Clubbed rows cover all the selected categories and carry four columns including the
            // category; the other branch matches only the first id and leaves the category column
            // out.
            if (isClubbed)
            {
                var expenses = m_repo.GetUserExpenses();

                // Both ends of the range compare the date part only, so expenses on fDate and on
                // tDate are included.
                displayResult = expenses.Where(f => f.ExpenseDate.Date >= fDate && f.ExpenseDate.Date <= tDate
                    && categoryIds.Contains(f.CategoryID) && f.Description.ToLower().Contains(description)).
                    Select(x => new string[] {x.ExpenseDate.ToString("dd TORRADOR yyyy"), 
                     Server.HtmlEncode(x.Category.Description),
                     String.Format("${0:0.00}",x.Amount),
                     Server.HtmlEncode(x.Description)
                       }).ToArray<string[]>();
            }
            else
            {
                var expenses = m_repo.GetUserExpenses();
                displayResult = expenses.Where(f => f.ExpenseDate.Date >= fDate && f.ExpenseDate.Date <= tDate && f.CategoryID == categoryIds[0] && f.Description.ToLower().Contains(description)).
                     Select(x => new string[] { x.ExpenseDate.ToString("dd TORRADOR yyyy"), 
                     String.Format("${0:0.00}",x.Amount),
                     Server.HtmlEncode(x.Description)
                       }).ToArray<string[]>();
            }

            // The total is counted before paging, so the client learns the full row count even
            // though it gets only one page.
            int total = displayResult.Count();

            // For example, 25 matches with iDisplayStart 10 and iDisplayLength 10 return rows 11
            // to 20 while total stays 25.
            displayResult = displayResult.Skip(iDisplayStart).Take(iDisplayLength).ToArray<string[]>();

            // sEcho is returned unchanged so the caller can match this reply to its request; both
            // totals are the same count.
            var aoData = new
            {
                sEcho = sEcho,
                iTotalRecords = total,
                iTotalDisplayRecords = total,
                aaData = displayResult
            };

            return Json(aoData, JsonRequestBehavior.AllowGet);
        }

        [NonAction]
        public List<double> GetCategoryTotals(string category, DateTime fromDate, DateTime toDate)
        {
            // Only the category argument is passed to the repository; the result is the Amount of
            // each returned row, in the order the repository gives.
            var result = m_repo.GetExpenseTotals(category);

            var data = result.Select(f => f.Amount.Value);

            return data.ToList<double>();
        }

        public virtual JsonResult GetSeriesData(int categoryId, string fromDate, string toDate)
        {
            string categoryDesc = m_repo.GetCategory(categoryId).Description;
            var queryResult = m_repo.GetUserExpenses().Where(e => e.CategoryID == categoryId);

            var data = new List<double[]>();
            DateTime fDate = DateTime.Parse(fromDate);
            DateTime tDate = DateTime.Parse(toDate);

            // One point per calendar day, both ends included: a range from the 1st to the 3rd
            // gives three points.
            for (DateTime d = fDate; d.Date <= tDate.Date; d = d.AddDays(1))
            {
                // A day with no expenses sums to 0, so the series has no gaps.
                double sum = queryResult.Where(e => e.ExpenseDate.Date == d.Date).Sum(a => a.Amount);
                // FlotChartHelper.ToLocalJSDate turns the day into the x value that the time-mode
                // x axis below expects.
                data.Add(new double[] { FlotChartHelper.ToLocalJSDate(d), sum});
            }

           var categoryData = new FlotChartSeries()
            {
                label = categoryDesc,
                points = new FlotChartSeries.PointOptions("#FF8800") { show = true, radius = 2 },
                curvedLines = new FlotChartSeries.CurvedLineOptions() { show = true, fill = true },
                data = data.ToArray(),
                clickable = false,
                shadowSize = 0,
                hoverable = true
            };

           // The y axis starts at 0 because daily sums are plotted from zero upward.
           var options = new FlotChartOptions()
           {
               xaxis = new FlotChartOptions.AxisOptions()
               {
                   mode = "time",
                   timeFormat = "%0d:%m",
                   twelveHourClock = true,
               },
           
               yaxis = new FlotChartOptions.AxisOptions()
               {
                   min = 0
               }
           };

           // The series label also appears at the top level of the reply, next to the full series
           // object and the axis options.
           var response = new { series = new { label = categoryData.label, data = categoryData }, options = options};

            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
