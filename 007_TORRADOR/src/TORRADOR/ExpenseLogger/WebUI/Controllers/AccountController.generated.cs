using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Web.Mvc;
using T4MVC;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    public partial class AccountController {
        [DebuggerNonUserCode, GeneratedCode("T4MVC", "2.0")]
        protected AccountController(T4MVC.Dummy d) { }
        [DebuggerNonUserCode, GeneratedCode("T4MVC", "2.0")] 
        protected RedirectToRouteResult RedirectToAction(ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [NonAction, DebuggerNonUserCode, GeneratedCode("T4MVC", "2.0")]
        public System.Web.Mvc.ActionResult Verify() {
            return new T4MVC_ActionResult(Area, Name, ActionNames.Verify);
        }
    }
}

#pragma warning restore 1591

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    public partial class AccountController {
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public AccountController Actions { get { return MVC.Account; } }
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "Account";
        static readonly ActionNamesClass s_actions = new ActionNamesClass();
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ActionNamesClass ActionNames { get { return s_actions; } }
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ActionNamesClass {
            public readonly string Index = "Index";
            public readonly string Logon = "Logon";
            public readonly string LogOff = "LogOff";
            public readonly string Register = "Register";
            public readonly string RegistrationSuccess = "RegistrationSuccess";
            public readonly string Verify = "Verify";
            public readonly string RetrievePassword = "RetrievePassword";
        }

        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public class ViewNames {
            public readonly string _DisabledLogonForm = "~/Views/Account/_DisabledLogonForm.cshtml";
            public readonly string _LogonForm = "~/Views/Account/_LogonForm.cshtml";
            public readonly string InvalidVerificationCode = "~/Views/Account/InvalidVerificationCode.cshtml";
            public readonly string Logon = "~/Views/Account/Logon.cshtml";
            public readonly string Register = "~/Views/Account/Register.cshtml";
            public readonly string RegistrationSuccessful = "~/Views/Account/RegistrationSuccessful.cshtml";
            public readonly string ResetPassword = "~/Views/Account/ResetPassword.cshtml";
            public readonly string ResetPasswordSuccessful = "~/Views/Account/ResetPasswordSuccessful.cshtml";
            public readonly string VerifiedAccount = "~/Views/Account/VerifiedAccount.cshtml";
            public readonly string VerifyAccount = "~/Views/Account/VerifyAccount.cshtml";
            public readonly string VerifyAccountSuccessful = "~/Views/Account/VerifyAccountSuccessful.cshtml";
        }

        static readonly ViewNames s_views = new ViewNames();
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewNames Views { get { return s_views; } }
    }
}
#pragma warning restore 1591

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public partial class T4MVC_AccountController : TORRADOR.ExpenseLogger.WebUI.Controllers.AccountController {
        public T4MVC_AccountController() : base(T4MVC.Dummy.Instance) { }

        public override System.Web.Mvc.ActionResult Index() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Logon() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Logon);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Logon(TORRADOR.ExpenseLogger.WebUI.Models.Account.LogonViewModel model, string ReturnUrl) {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Logon);
            callInfo.RouteValueDictionary.Add("model", model);
            callInfo.RouteValueDictionary.Add("ReturnUrl", ReturnUrl);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult LogOff() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.LogOff);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Register() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Register);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Register(TORRADOR.ExpenseLogger.WebUI.Models.Account.RegisterViewModel model, bool captchaValid) {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Register);
            callInfo.RouteValueDictionary.Add("model", model);
            callInfo.RouteValueDictionary.Add("captchaValid", captchaValid);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult RegistrationSuccess() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.RegistrationSuccess);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Verify(string code) {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Verify);
            callInfo.RouteValueDictionary.Add("code", code);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult Verify(TORRADOR.ExpenseLogger.WebUI.Models.Account.VerifyViewModel model) {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Verify);
            callInfo.RouteValueDictionary.Add("model", model);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult RetrievePassword() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.RetrievePassword);
            return callInfo;
        }

        public override System.Web.Mvc.ActionResult RetrievePassword(TORRADOR.ExpenseLogger.WebUI.Models.Account.RetrievePasswordViewModel model) {
            T4MVC_ActionResult callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.RetrievePassword);
            callInfo.RouteValueDictionary.Add("model", model);
            return callInfo;
        }

    }
}

#pragma warning restore 1591
