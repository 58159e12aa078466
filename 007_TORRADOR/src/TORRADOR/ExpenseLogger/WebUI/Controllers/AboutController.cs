using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.WebUI.Models.About;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers {
    [HandleError]
    [ElmahErrorHandler]
    public class AboutController : Controller {
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Area = "";
        [GeneratedCode("T4MVC", "2.0")]
        public readonly string Name = "About";

        private static readonly ActionNamesClass s_actions = new ActionNamesClass();
        private static readonly ViewNames s_views = new ViewNames();

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public AboutController() {}

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected AboutController(T4MVC.Dummy d) {}

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        protected RedirectToRouteResult RedirectToAction(ActionResult result) {
            var callInfo = result.GetT4MVCResult();
            return RedirectToRoute(callInfo.RouteValueDictionary);
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public AboutController Actions {
            get { return MVC.About; }
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ActionNamesClass ActionNames {
            get { return s_actions; }
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public ViewNames Views {
            get { return s_views; }
        }

        [HttpGet]
        public virtual ActionResult Index() {
            return View();
        }

        public virtual ActionResult GPLv3() {
            var license = new LicenseModel {
                Name = "GNU General Public License v3",
                RelativePath = Links.Content.Inline.gpl_v3_html
            };

            return View(MVC.About.Views.License, license);
        }

        public virtual ActionResult AGPLv3() {
            var license = new LicenseModel {
                Name = "GNU Affero General Public License v3",
                RelativePath = Links.Content.Inline.agpl_v3_html
            };

            return View(MVC.About.Views.License, license);
        }

        public virtual ActionResult CCSAv3() {
            var license = new LicenseModel {
                Name = "Creative Commons Attribution-ShareAlike 3.0 Unported License",
                RelativePath = Links.Content.Inline.cc_sa_v3_html
            };

            return View(MVC.About.Views.License, license);
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ActionNamesClass {
            public readonly string Index = "Index";
            public readonly string GPLv3 = "GPLv3";
            public readonly string AGPLv3 = "AGPLv3";
            public readonly string CCSAv3 = "CCSAv3";
        }

        [GeneratedCode("T4MVC", "2.0")]
        [DebuggerNonUserCode]
        public class ViewNames {
            public readonly string Index = "~/Views/About/Index.cshtml";
            public readonly string License = "~/Views/About/License.cshtml";
        }
    }

    [GeneratedCode("T4MVC", "2.0")]
    [DebuggerNonUserCode]
    public class T4MVC_AboutController : AboutController {
        public T4MVC_AboutController() : base(T4MVC.Dummy.Instance) {}

        public override ActionResult Index() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.Index);
            return callInfo;
        }

        public override ActionResult GPLv3() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.GPLv3);
            return callInfo;
        }

        public override ActionResult AGPLv3() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.AGPLv3);
            return callInfo;
        }

        public override ActionResult CCSAv3() {
            var callInfo = new T4MVC_ActionResult(Area, Name, ActionNames.CCSAv3);
            return callInfo;
        }
    }
}
