/*
 * Holds the repository for derived controllers and, before each action runs, stamps it with the
 * signed-in user's name so that repository calls act for that user.
 */
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    public class ControllerBase : Controller {
        protected ISqlRepository m_repo;

        /// <summary>
        /// Prefix of the TempData keys under which a search page keeps its criteria.
        /// </summary>
        protected const string SEARCHMODELPREFIX = "SearchModel_";

        protected const int SEARCHTABLEDISPLAYLENGTH = 10;

        public ControllerBase() {}

        public ControllerBase(ISqlRepository repository) {
            m_repo = repository;
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext) {
            base.OnActionExecuting(filterContext);
            // The name is copied only when no user is set yet, so a user already assigned on this
            // repository instance is kept.
            if (m_repo.User == null) {
                m_repo.User = HttpContext.User.Identity.Name;
            }
        }
    }
}
