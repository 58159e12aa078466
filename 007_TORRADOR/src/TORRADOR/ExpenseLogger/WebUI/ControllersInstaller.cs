/*
 * Registers controller types with a Castle Windsor container when the container runs this
 * installer, after writing one debug log line that names the namespace, type and method.
 */
namespace TORRADOR.ExpenseLogger.WebUI
{
    using System.Diagnostics.CodeAnalysis;
    using System.Web.Mvc;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using log4net;
    using TORRADOR.Library.Test.Attributes;

    public class ControllersInstaller : IWindsorInstaller
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ControllersInstaller));

        #region IWindsorInstaller Members

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            log.Debug(string.Format("{0}.{1}.{2}: Registering all controllers with Castle Windsor",
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                GetType().Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Scans only the assembly that holds this installer for classes implementing
            // IController. The transient lifestyle makes Windsor build a new controller on each
            // resolve, so no controller instance is shared between requests.
            container.Register(
                Classes.FromThisAssembly()
                .BasedOn<IController>()
                .LifestyleTransient()
            );
        }

        #endregion
    }
}
