namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_RemindersController: TORRADOR.ExpenseLogger.WebUI.Controllers.RemindersController
    {
        public T4MVC_RemindersController() : base(T4MVC.Dummy.Instance) { }
    
        public override System.Web.Mvc.ActionResult Index()
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Home(System.Nullable<long> ticks, System.Nullable<int> mode)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Home);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "ticks", ticks);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "mode", mode);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Home(TORRADOR.ExpenseLogger.WebUI.Models.Reminders.HomeViewModel model)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Home);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "model", model);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Add()
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Add);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Add(TORRADOR.ExpenseLogger.WebUI.Models.Reminders.ReminderViewModel model)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Add);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "model", model);
            return callInfo;
        }
    
        public override System.Web.Mvc.ContentResult ConfirmDelete(int id)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ContentResult(Area, Name, ActionNames.ConfirmDelete);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            return callInfo;
        }
    
        public override System.Web.Mvc.JsonResult Delete(int id)
        {
            var callInfo = new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.Delete);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Edit(int id, string sModelId)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "sModelId", sModelId);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Edit(TORRADOR.ExpenseLogger.WebUI.Models.Reminders.ReminderViewModel viewModel)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "viewModel", viewModel);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult SendReminderEmail(int id)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.SendReminderEmail);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            return callInfo;
        }
    
        public override System.Web.Mvc.ActionResult Search()
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Search);
            return callInfo;
        }
    
        public override System.Web.Mvc.JsonResult GetSearchResults(WebExtras.JQDataTables.DatatableFilters filters, string fromDate, string toDate, string description)
        {
            var callInfo = new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.GetSearchResults);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "filters", filters);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "fromDate", fromDate);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "toDate", toDate);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "description", description);
            return callInfo;
        }
    }
}

#pragma warning restore 1591

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    public partial class RemindersController
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected RemindersController(T4MVC.Dummy d) { }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected System.Web.Mvc.RedirectToRouteResult RedirectToAction(System.Web.Mvc.ActionResult result) {
            var callInfo = System.Web.Mvc.T4Extensions.GetT4MVCResult(result);
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public RemindersController Actions { get { return MVC.Reminders; } }

        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.ActionResult Home() {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Home, null);
        }

        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.ActionResult Edit() {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit, null);
        }

        static readonly ActionNamesClass s_actions = new ActionNamesClass();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionNamesClass ActionNames { get { return s_actions; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionNamesClass
        {
            public readonly string Index = "Index";
            public readonly string Home = "Home";
            public readonly string Add = "Add";
            public readonly string ConfirmDelete = "ConfirmDelete";
            public readonly string Delete = "Delete";
            public readonly string Edit = "Edit";
            public readonly string SendReminderEmail = "SendReminderEmail";
            public readonly string Search = "Search";
            public readonly string GetSearchResults = "GetSearchResults";
        }

        static readonly ViewsClass s_views = new ViewsClass();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ViewsClass Views { get { return s_views; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ViewsClass
        {
            public readonly string _AddEdit = "~/Views/Reminders/_AddEdit.cshtml";
            public readonly string _ConfirmDelete = "~/Views/Reminders/_ConfirmDelete.cshtml";
            public readonly string Add = "~/Views/Reminders/Add.cshtml";
            public readonly string Edit = "~/Views/Reminders/Edit.cshtml";
            public readonly string Home = "~/Views/Reminders/Home.cshtml";
            public readonly string Search = "~/Views/Reminders/Search.cshtml";
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Area = "";
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Name = "Reminders";
    }
}
