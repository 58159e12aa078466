namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Sql;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Web.Mvc;
    using System.Reflection;
    using Microsoft.SqlServer.Management.Common;
    using TORRADOR.ExpenseLogger.DomainModel.Concrete;
    using TORRADOR.ExpenseLogger.DomainModel.Entities;
    using TORRADOR.ExpenseLogger.WebUI.Models.Setup;
    using TORRADOR.Library.Test.Attributes;
    using log4net;

    
   [HandleError,
	ElmahErrorHandler]
    public class SetupController : Controller
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetupController));

        private const string DATABASE = "Expenses";

        // Variables used by AJAX functions, kept in the session of the user running the setup
        private string setupConnString
        {
            get { return Session["SetupConnString"] as string ?? ""; }
            set { Session["SetupConnString"] = value; }
        }

        [Ticket(ID = 2,
            Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [HttpGet]
        public virtual ActionResult Index()
        {
            if (!AppConstants.DbConfigured)
            {
                log.Debug(String.Format("{0}.{1}.{2}: Expenses repository database is not yet configured",
                    MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                    this.GetType().Name,
                    MethodBase.GetCurrentMethod().Name));
                return RedirectToAction(MVC.Setup.SetupDatabase());
            }

            return RedirectToAction(MVC.Expenses.NewExpense());
        }

        [HttpGet]
        public virtual ActionResult SetupDatabase()
        {
            return View(Views.SetupDatabase, new SetupDatabaseViewModel());
        }

        [Ticket(ID = 2,
            Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual JsonResult CheckConnectivity(string server, string username, string password)
        {
            bool validConnStr;
            server = server.Replace("$", "\\");
            setupConnString = String.Format("data source={0};uid={1};pwd={2}",
                server, username, password);
            SqlConnection dbConnection = new SqlConnection(setupConnString);

            try
            {
                dbConnection.Open();
                dbConnection.Close();
                validConnStr = true;
            }
            catch (Exception ex)
            {
                validConnStr = false;
                string errMsg = String.Format(
                    "{0}.{1}.{2}: Could not connect to database with"
                    + " the connection string: {3}",
                    MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                    this.GetType().Name,
                    MethodBase.GetCurrentMethod().Name,
                    String.Format("data source={0};uid={1}", server, username));
                log.Error(errMsg, ex);
            }
            finally
            {
                dbConnection.Dispose();
            }

            return Json(validConnStr, JsonRequestBehavior.AllowGet);
        }

        
        [Ticket(ID = 2,
            Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual JsonResult RunScript(string scriptName)
        {
            bool successfulScript = true;

            SqlConnection dbConnection = new SqlConnection(setupConnString);
            string errorMsg = "";
            try
            {
                // Once set up, the scripts no longer run: they would drop the database.
                if (AppConstants.DbConfigured)
                {
                    throw new InvalidOperationException("The database is already set up");
                }
                dbConnection.Open();

                string script;
                string scriptDirectory = Path.GetFullPath(Server.MapPath("~/Etc/SqlDB/"))
                    .TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string filePath = Path.GetFullPath(Server.MapPath(
                    String.Format("~/Etc/SqlDB/{0}.sql", scriptName)
                ));
                if (!filePath.StartsWith(scriptDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("Unknown setup script: " + scriptName, "scriptName");
                }
                FileInfo file = new FileInfo(filePath);
                using (StreamReader reader = file.OpenText())
                {
                    script = reader.ReadToEnd();
                }
                
                ServerConnection serverConnection = new ServerConnection(dbConnection);
                serverConnection.ExecuteNonQuery(script);

                dbConnection.Close();
            }
            catch (Exception exc)
            {
                successfulScript = false;
                errorMsg = exc.Message + "<br />";
                errorMsg += exc.InnerException != null ? exc.InnerException.Message : "";
                log.Error(errorMsg);
            }
            finally
            {
                dbConnection.Dispose();
            }

            var results = new { success = successfulScript, error = errorMsg };
            return Json(results, JsonRequestBehavior.AllowGet);
        }
        
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#")]
        public virtual JsonResult FindServers()
        {
            List<Object> serverNames = new List<Object>();
            
            DataTable dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();
            foreach (DataRow dataSource in dataSources.Rows)
            {
                if (!String.IsNullOrEmpty(dataSource["InstanceName"].ToString())) // instance
                {
                    serverNames.Add(new {
                        text = String.Format(
                            "{0}\\{1}",
                            dataSource["ServerName"],
                            dataSource["InstanceName"]
                        ),
                        value = String.Format(
                            "{0}${1}",
                            dataSource["ServerName"],
                            dataSource["InstanceName"]
                        )
                    });
                }
                else // no instance name; typical of SQL Express
                {
                    serverNames.Add(new {
                        text = dataSource["ServerName"].ToString(),
                        value = dataSource["ServerName"].ToString()
                    });
                } 
            }

            return Json(serverNames, JsonRequestBehavior.AllowGet);
        }

        
        [Ticket(ID = 2,
            Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual JsonResult FindDatabases(string server, string username, string password)
        {
            string serverValidationMsg = "";

            server = server.Replace("$", "\\");
            SqlConnection dbConnection = null;
            SqlDataReader datareader = null;
            try
            {
                string connString = String.Format("data source={0};uid={1};pwd={2}",
                    server, username, password);
                dbConnection = new SqlConnection(connString);
                dbConnection.Open();

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbConnection;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "sp_databases";

                datareader = cmd.ExecuteReader();
                while (datareader.Read())
                {

                    string dbName = datareader.GetString(0);

                    if (dbName.Equals(DATABASE))
                    {

                        try
                        {
                            using (ExpensesDataContext ctx = new ExpensesDataContext(connString))
                            {
                            }
                            serverValidationMsg =
                                "Info: Selected SQL Server already"
                                + " contains a database called Expenses,"
                                + " which can be re-used";
                            break;
                        }
                        catch (Exception)
                        {
                            serverValidationMsg =
                                "Error: Unable to use selected SQL Server since"
                                + " it already contains a database called Expenses.";
                            log.Error(String.Format(
                                "{0}.{1}.{2}: Unable to use selected SQL Server since"
                                + " it already contains a database called Expenses.",
                                MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                                this.GetType().Name,
                                MethodBase.GetCurrentMethod().Name)
                            );
                            break;
                        }
                    }
                }

                datareader.Close();
                dbConnection.Close();
            }
            catch (Exception exc)
            {
                // Don't want to show "Info: ..." if an exception was thrown earlier
                // in the code
                serverValidationMsg = "Error: Unable to connect to"
                    + " selected SQL server. Please check username and password.";
                log.Error(String.Format(
                    "{0}.{1}.{2}: Unable to connect to selected SQL server."
                    + " Please check username and password.",
                    MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                    this.GetType().Name,
                    MethodBase.GetCurrentMethod().Name)
                );
                throw new Exception(serverValidationMsg, exc);
            }
            finally
            {
                if (datareader != null)
                    datareader.Dispose();
                if (dbConnection != null)
                    dbConnection.Dispose();
            }

            if (String.IsNullOrEmpty(serverValidationMsg))
            {
                serverValidationMsg = "Success: Hooray, this SQL Server can be used";
            }

            return Json(new { message = serverValidationMsg }, JsonRequestBehavior.AllowGet);
        }

        
        public virtual JsonResult SetupComplete(string server, string username, string password)
        {
            // Once set up, the connection string stays: no request may point the app elsewhere.
            if (AppConstants.DbConfigured)
            {
                return Json(new { success = false }, JsonRequestBehavior.AllowGet);
            }
            server = server.Replace("$", "\\");
            setupConnString = String.Format(
                "Data Source={0};UID={1};Password={2};Initial Catalog={3};"
                + "Persist Security Info=True",
                server, username, password, DATABASE);
            
            AppConstants.ConnectionString = setupConnString;
            var results = new { success = true };
            return Json(results, JsonRequestBehavior.AllowGet);
        }

        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "Setup";

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public SetupController()
        {
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        protected SetupController(T4MVC.Dummy d)
        {
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        protected RedirectToRouteResult RedirectToAction(ActionResult result)
        {
            IT4MVCActionResult callInfo = T4Extensions.GetT4MVCResult(result);
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public JsonResult CheckConnectivity()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.CheckConnectivity);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public JsonResult RunScript()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.RunScript);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public JsonResult FindDatabases()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.FindDatabases);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public JsonResult SetupComplete()
        {
            return new T4MVC_JsonResult(Area, Name, ActionNames.SetupComplete);
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public SetupController Actions
        {
            get { return MVC.Setup; }
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ActionNamesClass ActionNames
        {
            get { return s_actions; }
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewNames Views
        {
            get { return s_views; }
        }

        private static readonly ActionNamesClass s_actions = new ActionNamesClass();
        private static readonly ViewNames s_views = new ViewNames();

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ActionNamesClass
        {
            public readonly string Index = "Index";
            public readonly string SetupDatabase = "SetupDatabase";
            public readonly string CheckConnectivity = "CheckConnectivity";
            public readonly string RunScript = "RunScript";
            public readonly string FindServers = "FindServers";
            public readonly string FindDatabases = "FindDatabases";
            public readonly string SetupComplete = "SetupComplete";
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ViewNames
        {
            public readonly string SetupDatabase = "~/Views/Setup/SetupDatabase.cshtml";
        }
    }
}
