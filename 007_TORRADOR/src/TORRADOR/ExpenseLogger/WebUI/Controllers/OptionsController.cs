using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.WebUI.Models.Options;
using log4net;
using TORRADOR.Library.Test.Attributes;
using WebExtras.Mvc.Core;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    [ElmahErrorHandler]
    [Authorize]
    [HandleError]
	public class OptionsController : ControllerBase {

        private static readonly ILog log = LogManager.GetLogger(typeof(OptionsController));

        #region Constructors

        public OptionsController(ISqlRepository repository) : base(repository)
        {
        }

        #endregion


        #region Actions

        [HttpGet]
        [Ticket(ID=2, Summary="Add comprehensive logging for all TORRADOR.* assemblies")]
        public virtual ActionResult Index() {

            if (!AppConstants.DbConfigured) {
                log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.OptionsController.Index: Expenses repository database is not yet configured");

                return RedirectToAction(MVC.Setup.SetupDatabase());
            }

            return RedirectToAction(Actions.SiteOptions());
        }

        #endregion

		#region Site Options

		[HttpGet]
		public virtual ActionResult SiteOptions() {
			SiteOptionsViewModel model = new SiteOptionsViewModel() {
				EditCategories = new EditDeleteCategoryViewModel() {
					Categories = m_repo.AllCategories,
					CurrentUserId = m_repo.GetUser(User.Identity.Name).Id
				},
				EditDefaultCategory = GetDefaultCategoryViewModel()
			};

			return View(Views.SiteOptions, model);
		}

        #region Add Category

        [HttpGet]
        public virtual ActionResult AddCategory() {
            return View(Views.AddCategory, new AddCategoryViewModel());
        }

	    [HttpPost]
        public virtual ActionResult AddCategory(AddCategoryViewModel model) {

            ModelState.AddRuleViolations(model.Validate("Category."));

            if (!ModelState.IsValid) {
                return View(Views.AddCategory,model);
            }

			model.Category.UserID = m_repo.GetUser(User.Identity.Name).Id;
            m_repo.SaveCategory(model.Category);

            return RedirectToAction(Actions.SiteOptions());
        }

        #endregion

        #region Edit Category

        [HttpGet]
		public virtual ActionResult EditCategory(int? categoryId) {

			SiteOptionsViewModel model = new SiteOptionsViewModel() {
				EditCategories = new EditDeleteCategoryViewModel() {
                    Categories = m_repo.AllCategories,
					EditCategoryId = categoryId.HasValue ? categoryId.Value : -1,
					CurrentUserId = m_repo.GetUser(User.Identity.Name).Id
				},
				EditDefaultCategory = GetDefaultCategoryViewModel()
			};

			return View(Views.SiteOptions, model);
		}

		[HttpPost]
		public virtual ActionResult EditCategory(FormCollection form) {

		    string editedCategoryName = form["EditingCategory"];
		    int editedCategoryId = int.Parse(form["EditingCategoryId"]);
            string successMessage = "";

			SiteOptionsViewModel pageModel = new SiteOptionsViewModel() {
				EditCategories = new EditDeleteCategoryViewModel() {
					Categories = m_repo.AllCategories,
					EditCategoryId = editedCategoryId,
					CurrentUserId = m_repo.GetUser(User.Identity.Name).Id
				},
				EditDefaultCategory = GetDefaultCategoryViewModel()
			};

			Category dbCat = m_repo.GetCategory(editedCategoryId);

			if (pageModel.EditCategories.CurrentUserId != dbCat.UserID) {
				ModelState.AddModelError("", "You are not authorized to edit this category");
			} else {
				// Braces in the old name are doubled: the message is a format string for the new name.
				successMessage = string.Format("Category '{0}' successfully renamed to", dbCat.Description.Replace("{", "{{").Replace("}", "}}"));

				dbCat.Description = editedCategoryName;
                m_repo.SaveCategory(dbCat);
			}

            if (!ModelState.IsValid) {
                return View(Views.SiteOptions, pageModel);
            }

            return this.RedirectToAction(Actions.Index(), successMessage + " '{0}'", editedCategoryName);
		}

		#endregion

		#region Delete Category

		[HttpGet]
        [Ticket(ID = 9, Summary="Implement the Options section's delete category functionality")]
		public virtual ActionResult DeleteCategory(int categoryId) {

            SiteOptionsViewModel pageModel = new SiteOptionsViewModel()
            {
                EditCategories = new EditDeleteCategoryViewModel()
                {
                    Categories = m_repo.AllCategories,
                    DeleteCategoryId = categoryId,
                    CurrentUserId = m_repo.GetUser(User.Identity.Name).Id
                },
                EditDefaultCategory = GetDefaultCategoryViewModel()
            };

			return View(Views.SiteOptions, pageModel);
		}

		[HttpPost]
        [Ticket(ID=9, Summary="Implement the Options section's delete category functionality")]
		public virtual ActionResult DeleteCategory(FormCollection form) {

			int deleteCategoryId = int.Parse(form["DeleteCategoryId"]);
			SiteOptionsViewModel pageModel = new SiteOptionsViewModel() {
				EditCategories = new EditDeleteCategoryViewModel() {
					Categories = m_repo.AllCategories,
					DeleteCategoryId = deleteCategoryId,
					CurrentUserId = m_repo.GetUser(User.Identity.Name).Id
				},
				EditDefaultCategory = GetDefaultCategoryViewModel()
			};

			Category dbCat = m_repo.GetCategory(deleteCategoryId);
            bool catHasExpenses = m_repo.DoesCategoryHaveExpenses(dbCat);

			if (pageModel.EditCategories.CurrentUserId != dbCat.UserID)
			{
				ModelState.AddModelError("", "You are not authorized to delete this category");
			}
			else
			{
                if (!catHasExpenses)
                {
                    if (m_repo.DeleteCategory(dbCat) == false)
                    {
                        ModelState.AddModelError("", "Unable to delete category. Error occurred");
                    }
                }
                else
                {
                    ModelState.AddModelError("", "Unable to delete category '" + dbCat.Description + "' since it has expenses linked to it");                   
                }
            }

            if (!ModelState.IsValid) {
                pageModel.EditCategories.DeleteCategoryId = -1;
                
                return View(Views.SiteOptions, pageModel);
			}

            return this.RedirectToAction(Actions.Index(), "Category '{0}' deleted successfully", dbCat.Description);
		}

		#endregion


      #region Edit Default Category

		public virtual JsonResult SaveDefaultCategoryPreference(string category)
        {
            AppConstants.DefaultSelectedCategory = category;

            User user = m_repo.GetUser(User.Identity.Name); 
            UsersCategory usersCategory = m_repo.GetUsersCategory(user.Id);
            Category cat = m_repo.GetCategory(category);

            if (usersCategory.DefaultCategoryID != cat.Id)
            {
                usersCategory.DefaultCategoryID = cat.Id;
                m_repo.SaveUsersCategory(usersCategory);
            }

            return Json(true);
        }

		[NonAction]
		public EditDefaultCategoryViewModel GetDefaultCategoryViewModel() {
            var sortedCategories = m_repo.AllCategories.OrderBy(f => f.Description);

            var categories = from x in sortedCategories
                         select new System.Web.Mvc.SelectListItem() {
                             Text = x.Description,
                             Value = x.Description,
                             Selected = x.Description.Equals(AppConstants.DefaultSelectedCategory)
                         };

			return new EditDefaultCategoryViewModel() {
				Categories = categories
			};
		}

        #endregion

	    #endregion

		#region Update Profile

        [HttpGet]
        public virtual ActionResult UpdateProfile()
        {

            User user = m_repo.GetUser(User.Identity.Name);
            ProfileViewModel model = new ProfileViewModel(user, m_repo.AllCategories)
                {
                    DefaultCategory = m_repo.GetUsersCategory(user.Id).DefaultCategoryID
                };

            return View(Views.UpdateProfile, model);
        }

        [HttpPost]
        public virtual ActionResult UpdateProfile(ProfileViewModel model)
        {
            User dbUser = m_repo.GetUser(User.Identity.Name); // we need the change-tracked User

            string password = string.IsNullOrEmpty(model.User.Password) ? dbUser.Password : model.User.Password;

            dbUser.Password = password;
            dbUser.Name = model.User.Name;
            dbUser.SecretQuestion = model.User.SecretQuestion;
            dbUser.SecretAnswer = model.User.SecretAnswer;

            NameValueCollection nvc = model.Validate("User.");
            if (nvc.Count > 0)
            {
                ModelState.AddRuleViolations(nvc);

                // We're redisplaying a form, so we need to populate the categories again
                model = new ProfileViewModel(dbUser, m_repo.AllCategories) { DefaultCategory = model.DefaultCategory };

                return View(Views.UpdateProfile, model);
            }

            // else, no validation errors
            
            m_repo.SaveUser(dbUser);

            UsersCategory dbUsersCategory = m_repo.GetUsersCategory(dbUser.Id);
            if (model.DefaultCategory != dbUsersCategory.DefaultCategoryID)
            {
                dbUsersCategory.DefaultCategoryID = (short)model.DefaultCategory;
                m_repo.SaveUsersCategory(dbUsersCategory);

                AppConstants.DefaultSelectedCategory = dbUsersCategory.Category.Description;
            }



            return View(Views.UpdateProfileSuccess);
        }

	    #endregion

        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";

        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "Options";

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        protected OptionsController(T4MVC.Dummy d) {
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        protected RedirectToRouteResult RedirectToAction(ActionResult result) {
            IT4MVCActionResult callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ActionResult EditCategory() {
            return new T4MVC_ActionResult(Area, Name, ActionNames.EditCategory);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ActionResult DeleteCategory() {
            return new T4MVC_ActionResult(Area, Name, ActionNames.DeleteCategory);
        }

        [NonAction]
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public JsonResult SaveDefaultCategoryPreference() {
            return new T4MVC_JsonResult(Area, Name, ActionNames.SaveDefaultCategoryPreference);
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public OptionsController Actions {
            get {
                return MVC.Options;
            }
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ActionNamesClass ActionNames {
            get {
                return s_actions;
            }
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewNames Views {
            get {
                return s_views;
            }
        }

        static readonly ActionNamesClass s_actions = new ActionNamesClass();

        static readonly ViewNames s_views = new ViewNames();

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ActionNamesClass {
            public readonly string Index = "Index";
            public readonly string SiteOptions = "SiteOptions";
            public readonly string AddCategory = "AddCategory";
            public readonly string EditCategory = "EditCategory";
            public readonly string DeleteCategory = "DeleteCategory";
            public readonly string SaveDefaultCategoryPreference = "SaveDefaultCategoryPreference";
            public readonly string UpdateProfile = "UpdateProfile";
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ViewNames {
            public readonly string _DatabaseConfiguration = "~/Views/Options/_DatabaseConfiguration.cshtml";
            public readonly string _EditCategories = "~/Views/Options/_EditCategories.cshtml";
            public readonly string _EditDefaultGraphCategory = "~/Views/Options/_EditDefaultGraphCategory.cshtml";
            public readonly string AddCategory = "~/Views/Options/AddCategory.cshtml";
            public readonly string SiteOptions = "~/Views/Options/SiteOptions.cshtml";
            public readonly string UpdateProfile = "~/Views/Options/UpdateProfile.cshtml";
            public readonly string UpdateProfileSuccess = "~/Views/Options/UpdateProfileSuccess.cshtml";
        }

	}
}
