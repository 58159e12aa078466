#region "Imports"

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using T4MVC;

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

#endregion
namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    public partial class ReportingController
    {
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected ReportingController(Dummy d) { }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected RedirectToRouteResult RedirectToAction(ActionResult result)
        {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public System.Web.Mvc.JsonResult GetExpensesData()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.GetExpensesData);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public System.Web.Mvc.JsonResult GetSeriesData()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.GetSeriesData);
        }

        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "Reporting";

        static readonly ActionNamesClass s_actions = new ActionNamesClass();
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ActionNamesClass ActionNames { get { return s_actions; } }
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ActionNamesClass
        {
            public readonly string Index = "Index";
            public readonly string GenerateReport = "GenerateReport";
            public readonly string GetExpensesData = "GetExpensesData";
            public readonly string GetSeriesData = "GetSeriesData";
        }

        [DebuggerNonUserCode]
        [GeneratedCode("T4MVC", "2.0")]
        public ReportingController Actions { get { return MVC.Reporting; } }

        static readonly ViewNames s_views = new ViewNames();
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ViewNames Views { get { return s_views; } }
        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ViewNames
        {
            public readonly string _ClubbedTabularReport = "~/Views/Reporting/_ClubbedTabularReport.cshtml";
            public readonly string _IndividualTabularReport = "~/Views/Reporting/_IndividualTabularReport.cshtml";
            public readonly string GenerateReport = "~/Views/Reporting/GenerateReport.cshtml";
            public readonly string GraphicalReport = "~/Views/Reporting/GraphicalReport.cshtml";
            public readonly string TabularReport = "~/Views/Reporting/TabularReport.cshtml";
        }
    }
}
