using System;
using System.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.WebUI.Controllers;

namespace TORRADOR.ExpenseLogger.WebUI.Helpers 
{
    /// <summary>
    /// Contains helper methods to determine the current selected tab style to apply css
    /// </summary>
    public static class SelectedTabHelperExtension 
    {
        private const string DefaultCssClass = "selected";

        /// <summary>
        /// Helper method to return the current selectedTab tab css
        /// </summary>
        public static string SelectedTab(this HtmlHelper helper, ControllerNames activeController) {
            // Null actions means only the controller is compared, and the enum member's name must
            // equal the route's controller value exactly.
            return helper.SelectedTab(activeController.ToString(), (string[])null, DefaultCssClass);
        }

        /// <summary>
        /// Helper method to return the current selected tab css
        /// </summary>
        public static string SelectedTab(this HtmlHelper helper, string activeController, string[] activeActions) {
            return helper.SelectedTab(activeController, activeActions, DefaultCssClass);
        }

        /// <summary>
        /// Helper method to return the current selected tab css
        /// </summary>
        public static string SelectedTab(this HtmlHelper helper, string activeController, string activeAction) {
            return helper.SelectedTab(activeController, new string[] { activeAction }, DefaultCssClass);
        }

        /// <summary>
        /// Helper method to return the current selected tab css
        /// </summary>
        public static string SelectedTab(this HtmlHelper helper, string activeController, string activeAction, string cssClass) {
            return helper.SelectedTab(activeController, new string[] { activeAction }, cssClass);
        }

        /// <summary>
        /// Helper method to return the current selected tab css
        /// </summary>
        public static string SelectedTab(this HtmlHelper helper, string activeController, string[] activeActions, string cssClass) {

            string action = String.Empty;
            string controller = String.Empty;
            string out_cssClass = String.Empty;

            // Requires a controller route value; the comparisons below use ==, so they are ordinal
            // and case-sensitive.
            controller = helper.ViewContext.Controller.ValueProvider.GetValue("controller").RawValue.ToString();

            // Null skips the action check entirely, whereas an empty array never matches.
            if (activeActions != null) {
                // The action route value is read only when there are actions to compare against.
                action = helper.ViewContext.Controller.ValueProvider.GetValue("action").RawValue.ToString();
                out_cssClass = ((controller == activeController) && activeActions.Contains(action))
                            ? cssClass
                            : String.Empty;
            }
            else {
                out_cssClass = ((controller == activeController))
                            ? cssClass
                            : String.Empty;
                
            }

            // Returns an empty string rather than null on no match, so the view can always emit
            // it.
            return out_cssClass;
        }

    }
}
