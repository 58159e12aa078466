/*
 * Serves the setup pages and the JSON calls behind them. Index and SetupDatabase send the user
 * home when SetupRequired is null, and otherwise render their view with its bool value. The other
 * actions pass their arguments to ScriptExecutionService and return its result as JSON that GET
 * requests may fetch.
 */
using System;
using System.Data.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.WebUI.Infrastructure.Filters.Membership;
using System.Web.Security;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [HandleError]
    [OwnerFilter]
    public partial class SetupController : FinanceTrackController
    {
        public SetupController()
        {

        }

        // GET: /Setup/
        public virtual ActionResult Index()
        {
            if (SetupRequired == null)
            {
                return RedirectToAction(MVC.Home.Index());
            }

            // Past the null check the nullable holds a value, so the cast only unwraps it.
            return View((bool)SetupRequired);
        }

        public virtual ActionResult SetupDatabase()
        {
            if (SetupRequired == null)
            {
                return RedirectToAction(MVC.Home.Index());
            }

            return View((bool)SetupRequired);
        }

        public virtual JsonResult CheckConnectivity(string server, string username, string password)
        {
            // AllowGet is needed because MVC's JsonResult rejects GET requests by default.
            return Json(ScriptExecutionService.TestConnection(server, username, password), JsonRequestBehavior.AllowGet);
        }

        public virtual JsonResult RunScript(string scriptName)
        {
            ScriptType scriptType;
            // If scriptName matches no ScriptType member, TryParse leaves scriptType at
            // default(ScriptType), and that value is still passed to RunScript.
            Enum.TryParse(scriptName, out scriptType);

            return Json(ScriptExecutionService.RunScript(scriptType), JsonRequestBehavior.AllowGet);
        }

        public virtual JsonResult FindServers()
        {
            return Json(ScriptExecutionService.GetServers(), JsonRequestBehavior.AllowGet);
        }

        public virtual JsonResult FindDatabases(string server, string username, string password)
        {
            return Json(ScriptExecutionService.GetDatabases(server, username, password), JsonRequestBehavior.AllowGet);
        }

        public virtual JsonResult SetupComplete(string server, string username, string password)
        {
            return Json(ScriptExecutionService.SetupComplete(server, username, password), JsonRequestBehavior.AllowGet);
        }
    }
}
