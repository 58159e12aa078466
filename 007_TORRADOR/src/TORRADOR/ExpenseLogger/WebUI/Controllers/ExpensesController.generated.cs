#pragma warning disable 1591

using System.Web.Mvc;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    public partial class ExpensesController
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected ExpensesController(T4MVC.Dummy d) { }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        protected System.Web.Mvc.RedirectToRouteResult RedirectToAction(System.Web.Mvc.ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public ExpensesController Actions { get { return MVC.Expenses; } }

        [NonAction]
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
            public readonly string NewExpense = "NewExpense";
            public readonly string Edit = "Edit";
            public readonly string ConfirmDelete = "ConfirmDelete";
            public readonly string Delete = "Delete";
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
            public readonly string _ConfirmDelete = "~/Views/Expenses/_ConfirmDelete.cshtml";
            public readonly string _EditExpense = "~/Views/Expenses/_EditExpense.cshtml";
            public readonly string Edit = "~/Views/Expenses/Edit.cshtml";
            public readonly string NewExpense = "~/Views/Expenses/NewExpense.cshtml";
            public readonly string Search = "~/Views/Expenses/Search.cshtml";
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Area = "";
        [System.CodeDom.Compiler.GeneratedCodeAttribute("T4MVC", "2.0")]
        public readonly string Name = "Expenses";
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("T4MVC", "2.0")]
    public class T4MVC_ExpensesController : TORRADOR.ExpenseLogger.WebUI.Controllers.ExpensesController
    {
        public T4MVC_ExpensesController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index()
        {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Index);
        }

        public override System.Web.Mvc.ActionResult NewExpense()
        {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.NewExpense);
        }

        public override System.Web.Mvc.ActionResult Edit(int id, string sModelId)
        {
            var callInfo = new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Edit);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "id", id);
            System.Web.Mvc.ModelUnbinderHelpers.AddRouteValues(callInfo.RouteValueDictionary, "sModelId", sModelId);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Search()
        {
            return new T4MVC_System_Web_Mvc_ActionResult(Area, Name, ActionNames.Search);
        }
    }
}

#pragma warning restore 1591
