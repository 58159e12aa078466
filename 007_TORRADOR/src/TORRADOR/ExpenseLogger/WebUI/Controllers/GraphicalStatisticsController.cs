using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;
using TORRADOR.ExpenseLogger.WebUI.Models.GraphicalStatistics;
using TORRADOR.Library.Test.Attributes;
using log4net;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    [HandleError]
    [ElmahErrorHandler]
    [Authorize]
    public class GraphicalStatisticsController : ControllerBase {
        private static readonly ILog log = LogManager.GetLogger(typeof(GraphicalStatisticsController));

        public GraphicalStatisticsController(DomainModel.Abstract.ISqlRepository repository) : base(repository) {}

        [HttpGet]
        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public virtual ActionResult Index() {
            if (!AppConstants.DbConfigured) {
                log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.GraphicalStatisticsController.Index: Expenses repository database is not yet configured");
                return RedirectToAction(MVC.Setup.SetupDatabase());
            }

            return RedirectToAction(MVC.GraphicalStatistics.DisplayGraphicalStats(DateTime.Now.Year));
        }

        public virtual ActionResult DisplayGraphicalStats(int? year) {
            if (year == null) {
                year = DateTime.Now.Year;
            }

            var availableYears = m_repo.AllExpenses.OrderBy(e => e.ExpenseDate.Year).Select(e => e.ExpenseDate.Year).Distinct().ToList();

            var viewModel = new GraphicalStatisticsViewModel {
                YearToDisplay = (int)year,
                AvailableYears = availableYears,
                Categories = from c in m_repo.AllCategories.OrderBy(c => c.Description) select new CheckBox(c.Id.ToString(), c.Description, c.Description.Equals(AppConstants.DefaultSelectedCategory))
            };

            return View(MVC.GraphicalStatistics.Views.GraphicalStatistics, viewModel);
        }

        public virtual JsonResult GetSeriesData(int categoryId, int year) {
            var categoryDescription = m_repo.GetCategory(categoryId).Description;
            var results = m_repo.GetExpenseTotals(categoryDescription, year);
            var points = (from x in results select new double[] { x.Month, x.Amount.Value }).ToArray<double[]>();

            var series = new FlotChartSeries {
                label = categoryDescription,
                points = new FlotChartSeries.PointOptions("#FF8800") {
                    show = true,
                    radius = 2
                },
                curvedLines = new FlotChartSeries.CurvedLineOptions {
                    show = true,
                    fill = true
                },
                data = points,
                clickable = false,
                shadowSize = 0,
                hoverable = true
            };

            var options = new FlotChartOptions {
                xaxis = new FlotChartOptions.AxisOptions {
                    tickSize = 1
                },
                yaxis = new FlotChartOptions.AxisOptions {
                    min = 0
                },
            };

            var chartObject = new {
                series = new { series.label, series },
                options = options
            };

            return Json(chartObject, JsonRequestBehavior.AllowGet);
        }

        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "GraphicalStatistics";

        private static readonly ActionNamesClass s_actions = new ActionNamesClass();
        private static readonly ViewNames s_views = new ViewNames();

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected GraphicalStatisticsController(T4MVC.Dummy d) {}

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected RedirectToRouteResult RedirectToAction(ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ActionResult DisplayGraphicalStats() {
            return new T4MVC_ActionResult(Area, Name, ActionNames.DisplayGraphicalStats);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public JsonResult GetSeriesData() {
            return new T4MVC_JsonResult(Area, Name, ActionNames.GetSeriesData);
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public GraphicalStatisticsController Actions {
            get { return MVC.GraphicalStatistics; }
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ActionNamesClass ActionNames {
            get { return s_actions; }
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ViewNames Views {
            get { return s_views; }
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ActionNamesClass {
            public readonly string Index = "Index";
            public readonly string DisplayGraphicalStats = "DisplayGraphicalStats";
            public readonly string GetSeriesData = "GetSeriesData";
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ViewNames {
            public readonly string GraphicalStatistics = "~/Views/GraphicalStatistics/GraphicalStatistics.cshtml";
        }
    }
}
