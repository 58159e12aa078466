/*
 * Copies validation errors from a NameValueCollection into MVC model state. Each key can be given
 * a prefix so the errors attach to nested form fields.
 */
using System.Collections.Specialized;
using System.Web.Mvc;

namespace TORRADOR.ExpenseLogger.WebUI.Helpers {
    public static class ModelStateErrorExtension {
        public static void AddRuleViolations(this ModelStateDictionary modelState, NameValueCollection errors) {
            AddRuleViolations(modelState, errors, null);
        }

        public static void AddRuleViolations(this ModelStateDictionary modelState, NameValueCollection errors, string keyPrefix) {
            // A null or empty collection adds nothing to model state.
            if (errors == null || errors.Count == 0) {
                return;
            }

            if (!string.IsNullOrEmpty(keyPrefix)) {
                foreach (string key in errors.Keys) {
                    // With prefix "User" and key "Name" the key becomes "User.Name". Get joins
                    // several values stored under one key with commas.
                    modelState.AddModelError(keyPrefix + "." + key, errors.Get(key));
                }
            } else {
                foreach (string key in errors.Keys) {
                    modelState.AddModelError(key, errors.Get(key));
                }
            }
        }
    }
}
