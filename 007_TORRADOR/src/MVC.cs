#pragma warning disable 1591
#region T4MVC

using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

using TORRADOR.ExpenseLogger.WebUI.Controllers;

[GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
public static class MVC {
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.AboutController About = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_AboutController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController Account = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_AccountController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.ExpensesController Expenses = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_ExpensesController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.GraphicalStatisticsController GraphicalStatistics = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_GraphicalStatisticsController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.OptionsController Options = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_OptionsController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.RecurringExpensesController RecurringExpenses = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_RecurringExpensesController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.RemindersController Reminders = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_RemindersController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.ReportingController Reporting = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_ReportingController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.SetupController Setup = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_SetupController();
    public static TORRADOR.ExpenseLogger.WebUI.Controllers.StatisticsController Statistics = new TORRADOR.ExpenseLogger.WebUI.Controllers.T4MVC_StatisticsController();
    public static T4MVC.SharedController Shared = new T4MVC.SharedController();

}

#endregion T4MVC

#pragma warning restore 1591
