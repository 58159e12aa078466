/*
 * Makes MVC create and release controllers through a Castle Windsor kernel, so the container
 * supplies controller constructor dependencies such as the repository.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Castle.MicroKernel;
using log4net;

namespace TORRADOR.ExpenseLogger.WebUI {
    public class WindsorControllerFactory : DefaultControllerFactory {
        private static readonly ILog log = LogManager.GetLogger(typeof(WindsorControllerFactory));
        private readonly IKernel kernel;

        public WindsorControllerFactory(IKernel kernel) {
            this.kernel = kernel;
        }

        public override void ReleaseController(IController controller) {
            // Handing the instance back lets the kernel end it according to its registered
            // lifestyle.
            kernel.ReleaseComponent(controller);
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType) {
            // A null type means no controller matched the request path. This is logged and turned
            // into a 404.
            if (controllerType == null) {
                string errorMessage = string.Format("The controller for path '{0}' could not be found", requestContext.HttpContext.Request.Path);
                log.Error("TORRADOR.ExpenseLogger.WebUI.WindsorControllerFactory.GetControllerInstance: " + errorMessage);
                throw new HttpException(404, errorMessage);
            }

            return (IController)kernel.Resolve(controllerType);
        }
    }
}
