namespace TORRADOR.ExpenseLogger.WebUI
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Castle.MicroKernel.Registration;
    using Castle.Windsor;
    using log4net;
    using log4net.Config;
    using TORRADOR.ExpenseLogger.WebUI.Controllers;
    using TORRADOR.Library.Email;

    /// <summary>
    /// The web application: log4net from Etc/log4net.config, the routes, and the Windsor container
    /// that builds every controller.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MvcApplication));

        private static IWindsorContainer s_container;

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers, such as WebResource.axd, are left to those handlers
            // instead of being matched as controller/action.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // A bare "/" goes to Account/Index, and id may be left out of any URL.
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Account", action = "Index", id = UrlParameter.Optional });
        }

        /// <summary>
        /// The controllers, the repositories and the emailer the controllers get: an SMTP emailer
        /// with the Emailer.* settings, its templates in Etc/MailTemplates and its log copies in
        /// Logs/Mail.
        /// </summary>
        public static IWindsorContainer BuildContainer(string applicationRoot)
        {
            var settings = ConfigurationManager.AppSettings;
            var container = new WindsorContainer();
            container.Kernel.AddHandlerSelector(new EmailerHandlerSelector());
            // int.Parse throws when Emailer.SmtpPort is missing or not a number, so the
            // application does not start.
            container.Register(
                Component.For<IEmailerSettings>().Instance(new EmailerSettings
                {
                    LogDirectory = Path.Combine(applicationRoot, "Logs", "Mail"),
                    TemplatesLocation = Path.Combine(applicationRoot, "Etc", "MailTemplates"),
                    Webmaster = settings["Emailer.Webmaster"],
                    SystemEmail = settings["Emailer.SystemEmail"],
                    SmtpUsername = settings["Emailer.SmtpUsername"],
                    SmtpPassword = settings["Emailer.SmtpPassword"],
                    SmtpHost = settings["Emailer.SmtpHost"],
                    SmtpPort = int.Parse(settings["Emailer.SmtpPort"])
                }),
                Component.For<IEmailer>().ImplementedBy<Emailer>().LifestyleSingleton());
            container.Install(new ControllersInstaller(), new RepositoriesInstaller());
            return container;
        }

        protected void Application_Start()
        {
            // The application's physical root; the log4net config, the mail templates and the mail
            // log all lie under it.
            string root = HostingEnvironment.MapPath("~/");
            // log4net is configured first so that the later start-up steps can already log.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(root, "Etc", "log4net.config")));
            RegisterRoutes(RouteTable.Routes);
            s_container = BuildContainer(root);
            // This must follow BuildContainer, because the factory resolves every controller from
            // this kernel.
            ControllerBuilder.Current.SetControllerFactory(new WindsorControllerFactory(s_container.Kernel));
            log.Info("TORRADOR.ExpenseLogger.WebUI.MvcApplication.Application_Start: ExpenseLogger started");
        }

        protected void Application_End()
        {
            // s_container is still null if Application_Start failed before the container was
            // built.
            if (s_container != null)
            {
                s_container.Dispose();
            }
        }

        /// <summary>
        /// Errors outside any controller, such as a path no controller serves, show the Error view.
        /// </summary>
        protected void Application_Error()
        {
            Exception exception = Server.GetLastError();
            log.Error("TORRADOR.ExpenseLogger.WebUI.MvcApplication.Application_Error: Unhandled error", exception);
            var httpException = exception as HttpException;
            // Drop any output already written, and clear the error so ASP.NET does not show its
            // own error page instead.
            Response.Clear();
            Server.ClearError();
            // An HttpException keeps its own code, such as 404 for a path nothing serves; anything
            // else gives 500.
            Response.StatusCode = httpException != null ? httpException.GetHttpCode() : 500;

            var routeData = new RouteData();
            routeData.Values["controller"] = "About";
            routeData.Values["action"] = "Index";
            // This controller only supplies a ControllerContext so the Error view can be found and
            // rendered.
            var controller = new AboutController();
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(Context), routeData, controller);
            new ViewResult
            {
                ViewName = MVC.Shared.Views.Error,
                ViewData = new ViewDataDictionary(new HandleErrorInfo(exception, "About", "Index"))
            }.ExecuteResult(controller.ControllerContext);
        }
    }
}
