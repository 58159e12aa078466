#pragma warning disable 1591

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_OptionsController : TORRADOR.ExpenseLogger.WebUI.Controllers.OptionsController
    {
        public T4MVC_OptionsController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.Index);
        }

        public override System.Web.Mvc.ActionResult SiteOptions()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.SiteOptions);
        }

        public override System.Web.Mvc.ActionResult AddCategory()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.AddCategory);
        }

        public override System.Web.Mvc.ActionResult EditCategory(System.Nullable<int> categoryId)
        {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.EditCategory);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "categoryId", categoryId);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult DeleteCategory(int categoryId)
        {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.DeleteCategory);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "categoryId", categoryId);
            return callInfo;
        }

        public override System.Web.Mvc.JsonResult SaveDefaultCategoryPreference(string category)
        {
            var callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.SaveDefaultCategoryPreference);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "category", category);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult UpdateProfile()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.UpdateProfile);
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_ReportingController : TORRADOR.ExpenseLogger.WebUI.Controllers.ReportingController
    {
        public T4MVC_ReportingController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.Index);
        }

        public override System.Web.Mvc.ActionResult GenerateReport()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.GenerateReport);
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_GraphicalStatisticsController : TORRADOR.ExpenseLogger.WebUI.Controllers.GraphicalStatisticsController
    {
        public T4MVC_GraphicalStatisticsController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index()
        {
            return new T4MVC_ActionResult(Area, Name, ActionNames.Index);
        }

        public override System.Web.Mvc.ActionResult DisplayGraphicalStats(System.Nullable<int> year)
        {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.DisplayGraphicalStats);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }

        public override System.Web.Mvc.JsonResult GetSeriesData(int categoryId, int year)
        {
            var callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.GetSeriesData);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "categoryId", categoryId);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }
    }
}

#pragma warning restore 1591
