/*
 * Registers the data-access services with Castle Windsor. ISqlRepository resolves to SqlRepository
 * and IAuthenticationService to SqlAuthenticationService, and both are transient, so each resolve
 * gets a new instance.
 */
namespace TORRADOR.ExpenseLogger.WebUI
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using log4net;
    using TORRADOR.ExpenseLogger.DomainModel.Abstract;
    using TORRADOR.ExpenseLogger.DomainModel.Concrete;
    using TORRADOR.Library.Test.Attributes;

    public class RepositoriesInstaller : IWindsorInstaller
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RepositoriesInstaller));

        #region IWindsorInstaller Members

        /// <summary>
        /// Windsor calls this method when the installer is passed to the container's Install.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            log.Debug(string.Format("{0}.{1}.{2}: Registering all repositories with Castle Windsor",
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Namespace,
                GetType().Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Currently only one implementation
            container.Register(
                Component.For<ISqlRepository>()
                    .ImplementedBy<SqlRepository>()
                    .LifestyleTransient());

            // With a transient lifestyle, each controller that receives the authentication service
            // gets its own instance rather than one shared across requests.
            container.Register(
                Component.For<IAuthenticationService>()
                    .ImplementedBy<SqlAuthenticationService>()
                    .LifestyleTransient());
        }

        #endregion
    }
}
