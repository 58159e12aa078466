#pragma warning disable 1591

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
    public class T4MVC_RecurringExpensesController: TORRADOR.ExpenseLogger.WebUI.Controllers.RecurringExpensesController
    {
        public T4MVC_RecurringExpensesController() : base(T4MVC.Dummy.Instance) {}

        public override System.Web.Mvc.ActionResult Index()
        {
            T4MVC_System_Web_Mvc_ActionResult callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }

        public override System.Web.Mvc.ViewResult Home()
        {
            T4MVC_System_Web_Mvc_ViewResult callInfo = new T4MVC_System_Web_Mvc_ViewResult(Area, Name, ActionNames.Home);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Edit(int id, string sModelId)
        {
            T4MVC_System_Web_Mvc_ActionResult callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "sModelId", sModelId);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Edit(TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses.RecurringExpenseViewModel viewModel)
        {
            T4MVC_System_Web_Mvc_ActionResult callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "viewModel", viewModel);
            return callInfo;
        }

        public override System.Web.Mvc.ViewResult Add()
        {
            T4MVC_System_Web_Mvc_ViewResult callInfo = new T4MVC_System_Web_Mvc_ViewResult(Area, Name, ActionNames.Add);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Add(TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses.RecurringExpenseViewModel model)
        {
            T4MVC_System_Web_Mvc_ActionResult callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Add);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "model", model);
            return callInfo;
        }

        public override System.Web.Mvc.ViewResult Search()
        {
            T4MVC_System_Web_Mvc_ViewResult callInfo = new T4MVC_System_Web_Mvc_ViewResult(Area, Name, ActionNames.Search);
            return callInfo;
        }

        public override System.Web.Mvc.JsonResult GetSearchResults(WebExtras.JQDataTables.DatatableFilters filters, string fromDate, string toDate, string description)
        {
            T4MVC_System_Web_Mvc_JsonResult callInfo = new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.GetSearchResults);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "filters", filters);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "fromDate", fromDate);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "toDate", toDate);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "description", description);
            return callInfo;
        }

        public override System.Web.Mvc.ContentResult ConfirmDelete(int id)
        {
            T4MVC_System_Web_Mvc_ContentResult callInfo = new T4MVC_System_Web_Mvc_ContentResult(Area, Name, ActionNames.ConfirmDelete);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            return callInfo;
        }

        public override System.Web.Mvc.JsonResult Delete(int id)
        {
            T4MVC_System_Web_Mvc_JsonResult callInfo = new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.Delete);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            return callInfo;
        }
    }
}

#pragma warning restore 1591
