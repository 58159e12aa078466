using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using log4net;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;
using TORRADOR.ExpenseLogger.WebUI.Models.Statistics;
using TORRADOR.Library.Test.Attributes;
using TORRADOR.ExpenseLogger.WebUI.Helpers.Entities;
using WebExtras.JQFlot;
using WebExtras.JQFlot.Graphs;
using WebExtras.JQFlot.SubOptions;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
  [Authorize]
  [HandleError]
  [ElmahErrorHandler]
  public partial class StatisticsController : ControllerBase
  {
    private static readonly ILog m_log = LogManager.GetLogger(typeof(StatisticsController));

    public StatisticsController(ISqlRepository repository)
      : base(repository)
    {
    }

    [HttpGet]
    public virtual ActionResult Index()
    {
      if (!AppConstants.DbConfigured)
      {
        m_log.Debug(
          "TORRADOR.ExpenseLogger.WebUI.Controllers.StatisticsController.Index: Expenses repository database is not yet configured");
        return RedirectToAction(MVC.Setup.SetupDatabase());
      }

      return RedirectToAction(Actions.Home(DateTime.Now.Year));
    }

    [HttpGet]
    public virtual ViewResult Home(int? year)
    {
      year = year ?? DateTime.Now.Year;
      int monthsOfYear = year == DateTime.Now.Year ? DateTime.Now.Month : 12;
      int yearsUsed = m_repo.GetUserExpenses().Select(e => e.ExpenseDate.Year).Distinct().Count();
      int monthsOverall = (Math.Max(yearsUsed, 1) - 1) * 12 + DateTime.Now.Month;

      var vm = new HomeViewModel
      {
        Year = year.Value,
        AvailableYears = from y in Enumerable.Range(year.Value - 2, 5) select y,
        AvgStatsCurrentYear = new AverageStatisticsViewModel
        {
          AvgDaily = m_repo.GetAvgDailySpendByYear(year.Value),
          AvgMonthly = m_repo.GetAvgMonthlySpendByYear(year.Value),
          AvgMonthlyTopCategories = TopCategories(m_repo.GetExpenseTotals(null, year), monthsOfYear)
        },
        AvgStatsOverall = new AverageStatisticsViewModel
        {
          AvgDaily = m_repo.GetAvgDailySpendOverall(),
          AvgMonthly = m_repo.GetAvgMonthlySpendOverall(),
          AvgMonthlyTopCategories = TopCategories(m_repo.GetExpenseTotals(), monthsOverall)
        }
      };
      return View(Views.Home, vm);
    }

    /// <summary>
    /// The five categories with the highest monthly average over the given number of months.
    /// </summary>
    private static IDictionary<string, double> TopCategories(IEnumerable<DomainModel.Entities.GetCategoryTotalsResult> totals, int months)
    {
      return (from t in totals
              group t by t.CategoryDescription into g
              let average = g.Sum(t => t.Amount ?? 0) / months
              where average > 0
              orderby average descending
              select new {g.Key, average}).Take(5).ToDictionary(a => a.Key, a => a.average);
    }

    [HttpGet]
    public virtual ActionResult NumericalStatistics(int? year)
    {
      year = year ?? DateTime.Now.Year;

      var result = m_repo.GetExpenseTotals(null, year);

      var descs = (from c in m_repo.AllCategories select c.Description).ToList();
      var catmonthlytotals = from desc in descs
                             select new {desc, subResult =
                               from gc in result where gc.CategoryDescription == desc
                               where gc.Amount.HasValue
                               select gc.Amount.Value};

      var monthlytotals =
        from month in Enumerable.Range(1, 12)
        select new
        {
          month,
          amt = (from e in result
                 where e.Month == month
                 where e.Amount.HasValue
                 select e.Amount.Value).Sum()
        };

      var vm = new NumericalStatisticsViewModel
      {
        CategoryTotals = from item in catmonthlytotals
                         select new CategoryMonthlyTotalViewModel
                         {CategoryDescription = item.desc, Amounts = item.subResult},
        MonthlyTotals = monthlytotals.Select(a => a.amt).ToList(),
        AvailableYears = from y in Enumerable.Range(year.Value - 2, 5) select y,
        Year = year.Value
      };
      return View(vm);
    }

    [HttpGet]
    public virtual ActionResult ShowSpendDetails(long ticks)
    {
      var dt = new DateTime(ticks);

      var dailySpendList = new SpendListViewModel
      {
        Title = dt.ToString("dd MMMM yyyy"),
        SpendList = m_repo.GetDailySpendList(dt),
        Type = SpendListType.Day
      };

      var vm = new ShowSpendDetailsViewModel
      {
        SpendDate = dt,
        DailySpendList = dailySpendList
      };

      var expenses = (from e in m_repo.GetUserExpenses()
                      where e.ExpenseDate.Year == dt.Year &&
                        e.ExpenseDate.Month == dt.Month &&
                        e.Amount > 0
                      select e).ToArray();

      if (expenses.Any() && (from e in expenses select e.ExpenseDate.Day).Any())
        vm.DayHasExpenses = from e in expenses select e.ExpenseDate.Day;
      else
        vm.DayHasExpenses = new List<int>();

      return View(Views.ShowSpendDetails, vm);
    }

    public virtual ActionResult GraphicalStatistics(int? year)
    {
      year = year ?? DateTime.Now.Year;

      var vm = new GraphicalStatisticsViewModel
      {
        Year = year.Value,
        AvailableYears = from y in Enumerable.Range(year.Value - 2, 5) select y,
        Categories = from c in m_repo.AllCategories
                     orderby c.Description
                     select
                       new CheckBox(c.Id.ToString(), c.Description,
                       c.Description.Equals(AppConstants.DefaultSelectedCategory), true)
      };

      return View(vm);
    }

    public virtual JsonResult GetSeriesData(int categoryId, int year)
    {
      string description = m_repo.GetCategory(categoryId).Description;
      var result = m_repo.GetExpenseTotals(description, year);

      var data =
        (from x in result
         select
           x.Amount.HasValue == false
             ? new double[] {x.Month, 0}
             : new double[] {x.Month, x.Amount.Value}).ToArray();

      var series = new FlotSeries
      {
        label = description,
        curvedLines = new CurvedLineGraph {show = true, fill = true},
        data = data,
        shadowSize = 0,
        hoverable = true
      };

      var options = new FlotOptions
      {
        xaxis = new AxisOptions {tickSize = 1},
        yaxis = new AxisOptions {min = 0},
        series = new SeriesOptions()
      };

      var graph = new FlotChart {chartSeries = new[] {series}, chartOptions = options};
      return Json(graph, JsonRequestBehavior.DenyGet);
    }

    [GeneratedCode("T4MVC", "2.0")]
    public const string NameConst = "Statistics";

    [GeneratedCode("T4MVC", "2.0")]
    public readonly string Area = "";

    [GeneratedCode("T4MVC", "2.0")]
    public readonly string Name = "Statistics";

    private static readonly ActionNamesClass s_actions = new ActionNamesClass();
    private static readonly ActionParamsClass_Home s_params_Home = new ActionParamsClass_Home();
    private static readonly ActionParamsClass_NumericalStatistics s_params_NumericalStatistics = new ActionParamsClass_NumericalStatistics();
    private static readonly ActionParamsClass_ShowSpendDetails s_params_ShowSpendDetails = new ActionParamsClass_ShowSpendDetails();
    private static readonly ActionParamsClass_GraphicalStatistics s_params_GraphicalStatistics = new ActionParamsClass_GraphicalStatistics();
    private static readonly ActionParamsClass_GetSeriesData s_params_GetSeriesData = new ActionParamsClass_GetSeriesData();
    private static readonly ViewsClass s_views = new ViewsClass();

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    protected StatisticsController(T4MVC.Dummy d)
    {
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    protected RedirectToRouteResult RedirectToAction(ActionResult result)
    {
      var callInfo = result.GetT4MVCResult();
      return RedirectToRoute(callInfo.RouteValueDictionary);
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    protected RedirectToRouteResult RedirectToActionPermanent(ActionResult result)
    {
      var callInfo = result.GetT4MVCResult();
      return RedirectToRoutePermanent(callInfo.RouteValueDictionary);
    }

    [NonAction]
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ViewResult Home()
    {
      return new T4MVC_System_Web_Mvc_ViewResult(Area, Name, ActionNames.Home, null);
    }

    [NonAction]
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionResult NumericalStatistics()
    {
      return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.NumericalStatistics, null);
    }

    [NonAction]
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionResult ShowSpendDetails()
    {
      return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.ShowSpendDetails, null);
    }

    [NonAction]
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionResult GraphicalStatistics()
    {
      return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.GraphicalStatistics, null);
    }

    [NonAction]
    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public JsonResult GetSeriesData()
    {
      return new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.GetSeriesData, null);
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public StatisticsController Actions
    {
      get { return MVC.Statistics; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionNamesClass ActionNames
    {
      get { return s_actions; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionParamsClass_Home HomeParams
    {
      get { return s_params_Home; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionParamsClass_NumericalStatistics NumericalStatisticsParams
    {
      get { return s_params_NumericalStatistics; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionParamsClass_ShowSpendDetails ShowSpendDetailsParams
    {
      get { return s_params_ShowSpendDetails; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionParamsClass_GraphicalStatistics GraphicalStatisticsParams
    {
      get { return s_params_GraphicalStatistics; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ActionParamsClass_GetSeriesData GetSeriesDataParams
    {
      get { return s_params_GetSeriesData; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public ViewsClass Views
    {
      get { return s_views; }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionNamesClass
    {
      public readonly string Index = "Index";
      public readonly string Home = "Home";
      public readonly string NumericalStatistics = "NumericalStatistics";
      public readonly string ShowSpendDetails = "ShowSpendDetails";
      public readonly string GraphicalStatistics = "GraphicalStatistics";
      public readonly string GetSeriesData = "GetSeriesData";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionNameConstants
    {
      public const string Index = "Index";
      public const string Home = "Home";
      public const string NumericalStatistics = "NumericalStatistics";
      public const string ShowSpendDetails = "ShowSpendDetails";
      public const string GraphicalStatistics = "GraphicalStatistics";
      public const string GetSeriesData = "GetSeriesData";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionParamsClass_Home
    {
      public readonly string year = "year";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionParamsClass_NumericalStatistics
    {
      public readonly string year = "year";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionParamsClass_ShowSpendDetails
    {
      public readonly string ticks = "ticks";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionParamsClass_GraphicalStatistics
    {
      public readonly string year = "year";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ActionParamsClass_GetSeriesData
    {
      public readonly string categoryId = "categoryId";
      public readonly string year = "year";
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class ViewsClass
    {
      private static readonly _ViewNamesClass s_ViewNames = new _ViewNamesClass();

      public _ViewNamesClass ViewNames
      {
        get { return s_ViewNames; }
      }

      public class _ViewNamesClass
      {
        public readonly string _DisplayCategoryTotals = "_DisplayCategoryTotals";
        public readonly string _DisplayMonthlyTotals = "_DisplayMonthlyTotals";
        public readonly string GraphicalStatistics = "GraphicalStatistics";
        public readonly string Home = "Home";
        public readonly string NumericalStatistics = "NumericalStatistics";
        public readonly string ShowSpendDetails = "ShowSpendDetails";
      }

      public readonly string _DisplayCategoryTotals = "~/Views/Statistics/_DisplayCategoryTotals.cshtml";
      public readonly string _DisplayMonthlyTotals = "~/Views/Statistics/_DisplayMonthlyTotals.cshtml";
      public readonly string GraphicalStatistics = "~/Views/Statistics/GraphicalStatistics.cshtml";
      public readonly string Home = "~/Views/Statistics/Home.cshtml";
      public readonly string NumericalStatistics = "~/Views/Statistics/NumericalStatistics.cshtml";
      public readonly string ShowSpendDetails = "~/Views/Statistics/ShowSpendDetails.cshtml";
    }
  }
}
