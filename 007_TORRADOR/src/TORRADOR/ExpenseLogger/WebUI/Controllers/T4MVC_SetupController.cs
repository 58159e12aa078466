namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Mvc;

    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode()]
    public class T4MVC_SetupController : TORRADOR.ExpenseLogger.WebUI.Controllers.SetupController {
        public T4MVC_SetupController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index() {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult SetupDatabase() {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.SetupDatabase);
            return callInfo;
        }

        public override JsonResult CheckConnectivity(string server, string username, string password) {
            return new T4MVC_JsonResult(Area, Name, ActionNames.CheckConnectivity) {
                RouteValueDictionary = {
                    { "server", server }
                    ,
                    { "username", username }
                    ,
                    { "password", password }
                }
            }
            ;
        }

        public override JsonResult RunScript(string scriptName) {
            return new T4MVC_JsonResult(Area, Name, ActionNames.RunScript) {
                RouteValueDictionary = {
                    { "scriptName", scriptName }
                }
            }
            ;
        }

        public override JsonResult FindServers() {
            T4MVC_JsonResult callInfo = new T4MVC_JsonResult(Area, Name, ActionNames.FindServers);
            return callInfo;
        }

        public override JsonResult FindDatabases(string server, string username, string password) {
            return new T4MVC_JsonResult(Area, Name, ActionNames.FindDatabases) {
                RouteValueDictionary = {
                    { "server", server }
                    ,
                    { "username", username }
                    ,
                    { "password", password }
                }
            }
            ;
        }

        public override JsonResult SetupComplete(string server, string username, string password) {
            return new T4MVC_JsonResult(Area, Name, ActionNames.SetupComplete) {
                RouteValueDictionary = {
                    { "server", server }
                    ,
                    { "username", username }
                    ,
                    { "password", password }
                }
            }
            ;
        }

    }

}
