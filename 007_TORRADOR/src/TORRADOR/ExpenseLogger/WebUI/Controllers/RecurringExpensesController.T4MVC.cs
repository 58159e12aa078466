#pragma warning disable 1591

using System.Web.Mvc;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    public partial class RecurringExpensesController : TORRADOR.ExpenseLogger.WebUI.Controllers.ControllerBase
    {
        #region Constructor (Controller)
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected RecurringExpensesController(T4MVC.Dummy d) { }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected System.Web.Mvc.RedirectToRouteResult RedirectToAction(System.Web.Mvc.ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected System.Web.Mvc.RedirectToRouteResult RedirectToActionPermanent(System.Web.Mvc.ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoutePermanent(callInfo.RouteValueDictionary);
        }

        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.ActionResult Edit() {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit, null);
        }
        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.JsonResult GetSearchResults() {
            return new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.GetSearchResults, null);
        }
        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.ContentResult ConfirmDelete() {
            return new T4MVC_System_Web_Mvc_ContentResult(Area, Name, ActionNames.ConfirmDelete, null);
        }
        [System.Web.Mvc.NonActionAttribute]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public System.Web.Mvc.JsonResult Delete() {
            return new T4MVC_System_Web_Mvc_JsonResult(Area, Name, ActionNames.Delete, null);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public RecurringExpensesController Actions { get { return MVC.RecurringExpenses; } }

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
            public readonly string Edit = "Edit";
            public readonly string Add = "Add";
            public readonly string Search = "Search";
            public readonly string GetSearchResults = "GetSearchResults";
            public readonly string ConfirmDelete = "ConfirmDelete";
            public readonly string Delete = "Delete";
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionNameConstants
        {
            public const string Index = "Index";
            public const string Home = "Home";
            public const string Edit = "Edit";
            public const string Add = "Add";
            public const string Search = "Search";
            public const string GetSearchResults = "GetSearchResults";
            public const string ConfirmDelete = "ConfirmDelete";
            public const string Delete = "Delete";
        }


        static readonly ActionParamsClass_Edit s_params_Edit = new ActionParamsClass_Edit();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionParamsClass_Edit EditParams { get { return s_params_Edit; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionParamsClass_Edit
        {
            public readonly string id = "id";
            public readonly string sModelId = "sModelId";
            public readonly string viewModel = "viewModel";
        }
        static readonly ActionParamsClass_Add s_params_Add = new ActionParamsClass_Add();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionParamsClass_Add AddParams { get { return s_params_Add; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionParamsClass_Add
        {
            public readonly string model = "model";
        }
        static readonly ActionParamsClass_GetSearchResults s_params_GetSearchResults = new ActionParamsClass_GetSearchResults();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionParamsClass_GetSearchResults GetSearchResultsParams { get { return s_params_GetSearchResults; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionParamsClass_GetSearchResults
        {
            public readonly string filters = "filters";
            public readonly string fromDate = "fromDate";
            public readonly string toDate = "toDate";
            public readonly string description = "description";
        }
        static readonly ActionParamsClass_ConfirmDelete s_params_ConfirmDelete = new ActionParamsClass_ConfirmDelete();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionParamsClass_ConfirmDelete ConfirmDeleteParams { get { return s_params_ConfirmDelete; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionParamsClass_ConfirmDelete
        {
            public readonly string id = "id";
        }
        static readonly ActionParamsClass_Delete s_params_Delete = new ActionParamsClass_Delete();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ActionParamsClass_Delete DeleteParams { get { return s_params_Delete; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ActionParamsClass_Delete
        {
            public readonly string id = "id";
        }
        static readonly ViewsClass s_views = new ViewsClass();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ViewsClass Views { get { return s_views; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public class ViewsClass
        {
            static readonly _ViewNamesClass s_ViewNames = new _ViewNamesClass();
            public _ViewNamesClass ViewNames { get { return s_ViewNames; } }
            public class _ViewNamesClass
            {
                public readonly string _AddEdit = "_AddEdit";
                public readonly string _ConfirmDelete = "_ConfirmDelete";
                public readonly string Add = "Add";
                public readonly string Edit = "Edit";
                public readonly string Home = "Home";
                public readonly string Search = "Search";
            }
            public readonly string _AddEdit = "~/Views/RecurringExpenses/_AddEdit.cshtml";
            public readonly string _ConfirmDelete = "~/Views/RecurringExpenses/_ConfirmDelete.cshtml";
            public readonly string Add = "~/Views/RecurringExpenses/Add.cshtml";
            public readonly string Edit = "~/Views/RecurringExpenses/Edit.cshtml";
            public readonly string Home = "~/Views/RecurringExpenses/Home.cshtml";
            public readonly string Search = "~/Views/RecurringExpenses/Search.cshtml";
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Area = "";
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Name = "RecurringExpenses";
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public const string NameConst = "RecurringExpenses";
        #endregion
    }
}
