namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_StatisticsController: TORRADOR.ExpenseLogger.WebUI.Controllers.StatisticsController
    {
        public T4MVC_StatisticsController() : base(T4MVC.Dummy.Instance) { }
    
        public override System.Web.Mvc.ActionResult Index()
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }
    
        public override System.Web.Mvc.ViewResult Home(System.Nullable<int> year)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ViewResult(Area, Name, ActionNames.Home);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult NumericalStatistics(System.Nullable<int> year)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.NumericalStatistics);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult ShowSpendDetails(long ticks)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.ShowSpendDetails);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "ticks", ticks);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult GraphicalStatistics(System.Nullable<int> year)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.GraphicalStatistics);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }
    
        public override System.Web.Mvc.JsonResult GetSeriesData(int categoryId, int year)
        {
            var callInfo = new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.GetSeriesData);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "categoryId", categoryId);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "year", year);
            return callInfo;
        }
    }
}

#pragma warning restore 1591
