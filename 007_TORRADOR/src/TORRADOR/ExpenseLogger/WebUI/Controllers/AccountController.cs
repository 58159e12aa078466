/*
 * Manages accounts for the expense logger web UI: signing in and out, registering with email
 * verification, verifying, and recovering passwords. Actions read and write users through the
 * injected repository, sign users in and out through the authentication service, and send mail
 * through the emailer. Redirects pass generated action results to the generated RedirectToAction,
 * which turns their route values into a route redirect. Signing in, or visiting Index while
 * authenticated, copies the user's default category description into
 * AppConstants.DefaultSelectedCategory. Registration saves an unverified user keyed by a new GUID,
 * which both Verify actions later look up.
 */
using System;
using log4net;
using System.Web.Mvc;
using System.Collections.Specialized;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.WebUI.Models.Account;
using TORRADOR.Library.Email;
using TORRADOR.Library.Test.Attributes;
using WebExtras.Mvc.Core;
using ECode = TORRADOR.ExpenseLogger.DomainModel.Abstract.Error.ECode;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [HandleError, ElmahErrorHandler]
    public partial class AccountController : Controller
    {
        private readonly IAuthenticationService m_auth;
        private readonly ISqlRepository m_repo;
        private readonly IEmailer m_emailer;

        private static readonly ILog log = LogManager.GetLogger(typeof(AccountController));

        /// <summary>
        /// The three collaborators are stored as given and used by every action; the generated
        /// protected constructor that takes a Dummy skips them.
        /// </summary>
        public AccountController(IAuthenticationService authObj, ISqlRepository sqlRepository, IEmailer emailer)
        {
            this.m_auth = authObj;
            this.m_repo = sqlRepository;
            this.m_emailer = emailer;
        }

        [TicketAttribute(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [HttpGet]
        public virtual ActionResult Index()
        {
            // Authenticated users are sent to NewExpense only after their default category is
            // loaded; any exception from these lookups, including a null user or category being
            // dereferenced, is logged and control falls through to the Logon redirect.
            if (HttpContext.User.Identity.IsAuthenticated)
            {
                try
                {
                    User user = m_repo.GetUser(User.Identity.Name);
                    UsersCategory uc = m_repo.GetUsersCategory(user.Id);

                    AppConstants.DefaultSelectedCategory = m_repo.GetCategory(uc.DefaultCategoryID).Description;

                    return RedirectToAction(MVC.Expenses.NewExpense());
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }

            // Actions.Logon() produces a result whose area, controller and action route values are
            // read by the generated RedirectToAction(ActionResult).
            return RedirectToAction(Actions.Logon());
        }

        [HttpGet]
        public virtual ActionResult Logon()
        {
            // Already signed-in users skip the form and go to the Expenses index.
            if (User.Identity.IsAuthenticated)
            {
                return this.RedirectToAction(MVC.Expenses.Index(), "Logged into ExpenseLogger");
            }
            
            return View(Views.Logon, new LogonViewModel{IsSetupComplete = AppConstants.DbConfigured});
        }

        [TicketAttribute(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [HttpPost]
        public virtual ActionResult Logon(LogonViewModel model, string ReturnUrl)
        {
            ECode ec;
            // SignIn reports why it failed through the out ECode, which is used below only when
            // the result is false.
            bool signInOk = m_auth.SignIn(model.Username, model.Password, out ec);
            
            if (signInOk)
            {
                m_auth.SetAuthCookie(model.Username, model.RememberMe);

                User user = m_repo.GetUser(model.Username);
                UsersCategory uc = m_repo.GetUsersCategory(user.Id);

                AppConstants.DefaultSelectedCategory = m_repo.GetCategory(uc.DefaultCategoryID).Description;
                
                if (String.IsNullOrEmpty(ReturnUrl) || ReturnUrl.Equals("/") || !Url.IsLocalUrl(ReturnUrl))
                {
                    return this.RedirectToAction(MVC.Expenses.NewExpense(), "Logged into ExpenseLogger");    
                }
                
                return Redirect(ReturnUrl);
            }
            
            // A failed sign-in that returns ECode.NONE adds no model error, so the form is shown
            // again without a message.
            if (ec != ECode.NONE)
            {
                ModelState.AddModelError("", Error.ECodeLookup[ec]);    
                log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController.Logon: Unable to login. Error code generated: " + (int)ec + " - " + Error.ECodeLookup[ec]);
            }

            // Set from AppConstants.DbConfigured before the model is shown again, instead of
            // keeping the posted value.
            model.IsSetupComplete = AppConstants.DbConfigured;
            
            return View(Views.Logon, model);
        }

        [HttpGet]
        public virtual ActionResult LogOff()
        {
            m_auth.SignOut();
            // The redirect starts a new request, so Index sees an unauthenticated user and sends
            // it on to Logon.
            return this.RedirectToAction(Actions.Index(), "Logged out of ExpenseLogger");
        }

        [HttpGet]
        public virtual ActionResult Register()
        {
            return View(Views.Register, new RegisterViewModel());
        }

        [TicketAttribute(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [CaptchaValidator]
        [HttpPost]
        public virtual ActionResult Register(RegisterViewModel model, bool captchaValid)
        {
            // Copied in before Validate so the model's own validation can take the captcha outcome
            // into account.
            model.ReCaptcha = captchaValid;
            NameValueCollection nv = model.Validate();

            // CheckUserExists returns a single code, so at most one of the two clashes is reported
            // per post; any other code adds nothing here.
            switch (m_repo.CheckUserExists(model.Username, model.Email))
            {
                case ECode.UNIQUE_ALIAS:
                    nv.Add("Username", "Username already exists");
                    break;
                case ECode.UNIQUE_EMAIL:
                    nv.Add("Email", "Email address already exists");
                    break;
            }

            ModelState.AddRuleViolations(nv);

            if (!ModelState.IsValid)
            {
                //return the original model and display the errors
                return View(Views.Register, model);
            }

            // The new user starts unverified, with MemberSince in UTC and a fresh GUID that the
            // emailed link carries.
            var user = new User
            {
                Name = model.FullName,
                Username = model.Username,
                Password = model.Password,
                Email = model.Email,
                SecretQuestion = model.SecretQuestion,
                SecretAnswer = model.SecretAnswer,
                MemberSince = DateTime.Now.ToUniversalTime(),
                VerifyGuid = Guid.NewGuid().ToString(),
                Verified = false
            };         

            string strEmailBody = m_emailer.GetTemplate(EmailTemplates.VERIFY_USER);
            string url = HttpContext.Request.Url.AbsoluteUri.Replace("/Register", "/Verify?");
            url += string.Format("code={0}", user.VerifyGuid);

            // When the save fails, no category row is written, no email is sent, and the form is
            // shown again with the error.
            ECode ec = m_repo.SaveUser(user);

            if (ec != ECode.NONE)
            {
                ModelState.AddModelError("", Error.ECodeLookup[ec]);
                log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController.Register: Unable to register user. Error code generated: " + (int)ec + " - " + Error.ECodeLookup[ec]);
                return View(Views.Register, model);
            }
            
            //save a default UsersCategory record for the new user
            var uc = new UsersCategory(){UserID = user.Id, DefaultCategoryID = 1};
            // Each new user gets DefaultCategoryID 1, which Index and Logon later resolve to a
            // description.
            m_repo.SaveUsersCategory(uc);

            // The template is formatted with {0} as the full name and {1} as the verification URL;
            // a failed send is only logged and registration still counts as a success.
            bool emailOk = m_emailer.SendMail(model.Email, "ExpenseLogger Account Verification", string.Format(strEmailBody, model.FullName, url));
            
            if (!emailOk)
            {
                log.Error("TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController.Register: Unable to send account verification email to '" + model.FullName + "' on '" + model.Email + "'");
            }

            return RedirectToAction(Actions.RegistrationSuccess());
        }

        [HttpGet]
        public virtual ActionResult RegistrationSuccess()
        {
            return View(Views.RegistrationSuccessful);
        }

        [HttpGet]
        public virtual ActionResult Verify(string code)
        {
            Guid verifyGuid;
            // A malformed code is rejected before any repository call.
            if (!Guid.TryParse(code, out verifyGuid))
            {
                return View(Views.InvalidVerificationCode);
            }

            User user = m_repo.GetUser(verifyGuid);

            if (user == null)
            {
                return View(Views.InvalidVerificationCode);
            }

            // A second visit to the link after verification shows the already-verified view
            // instead of the password form.
            if (user.Verified)
            {
                return View(Views.VerifiedAccount);
            }

            var model = new VerifyViewModel {VerificationCode = code};

            return View(Views.VerifyAccount, model);
        }

        [TicketAttribute(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        [HttpPost]
        public virtual ActionResult Verify(VerifyViewModel model)
        {            
            // The password form posts the code back in the model; the GUID constructor below runs
            // only after VerifyUser has accepted the code.
            bool verifyOk = m_auth.VerifyUser(model.VerificationCode, model.Password);

            if (!verifyOk)
            {
                ModelState.AddModelError("", "Unable to verify your account. Please check your password and try again");
                log.Error("TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController.Verify: Unable to verify user. Verification code: " + model.VerificationCode);
                return View(Views.VerifyAccount, model);
            }

            //fetch the user
            User user = m_repo.GetUser(new Guid(model.VerificationCode));

            var modelSuccess = new VerifySuccessViewModel { Name = user.Name };

            return View(Views.VerifyAccountSuccessful, modelSuccess);
        }

        [HttpGet]
        public virtual ActionResult RetrievePassword()
        {
            return View(Views.ResetPassword, new RetrievePasswordViewModel());
        }

        [HttpPost]
        public virtual ActionResult RetrievePassword(RetrievePasswordViewModel model)
        {
            User user = m_repo.GetUser(model.Username);

            // The user, null or not, is passed to Validate, and the password is only changed when
            // ModelState has no errors.
            ModelState.AddRuleViolations(model.Validate(user));

            if (!ModelState.IsValid)
            {
                return View(Views.ResetPassword, model);
            }

            // The new password is saved before the email is built; the success view is shown
            // whatever SendMail returns.
            string randomPassword = m_auth.GetRandomPassword(8);
            user.Password = randomPassword;
            ECode ec = m_repo.SaveUser(user);
            if (ec != ECode.NONE)
            {
                ModelState.AddModelError("", Error.ECodeLookup[ec]);
                return View(Views.ResetPassword, model);
            }

            string strEmailBody = m_emailer.GetTemplate(EmailTemplates.RESET_PASSWORD);

            m_emailer.SendMail(user.Email, "ExpenseLogger Password Recovery",
                string.Format(strEmailBody, user.Name, randomPassword));

            return View(Views.ResetPasswordSuccessful);
        }

        /// <summary>
        /// Returns a plain string, or null for an unknown username; it has no HTTP verb attribute.
        /// </summary>
        public virtual string RetrieveSecretQuestion(string username)
        {
            User user = m_repo.GetUser(username);
            if (user == null)
            {
                return null;
            }

            return user.SecretQuestion;
        }

    }
}
