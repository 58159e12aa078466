using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    /// <summary>
    /// User preferences view model
    /// </summary>
    public class UserPreferencesViewModel
    {
        /// <summary>
        /// User's default category choice
        /// </summary>
        public string DefaultCategory { get; set; }

        /// <summary>
        /// List of all categories
        /// </summary>
        public IEnumerable<SelectListItem> AllCategories { get; set; }

        /// <summary>
        /// User's reminders frequency choices
        /// </summary>
        public int RemindersFrequency { get; set; }

        /// <summary>
        /// List of all available frequencies of reminders.
        /// </summary>
        public IEnumerable<SelectListItem> AllFrequencies { get; set; }

        /// <summary>
        /// Name of the user's choice of currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// List of currency choices user has from which user may choose
        /// </summary>
        public IEnumerable<SelectListItem> AllCurrencies { get; set; }

        /// <summary>
        /// Toggle to show/hide rent category in statistical screens
        /// </summary>
        public bool ShowRent { get; set; }

        /// <summary>
        /// Validate model
        /// </summary>
        /// <param name="prefix">Text to append to keys to distinguish model bindings on a partial view</param>
        /// <returns>Collection of possible errors</returns>
        public NameValueCollection Validate(string prefix = "")
        {
            // No rules are checked here, so callers always get an empty collection and the model
            // always passes.
            var errors = new NameValueCollection();
            // Callers should not assume a non-empty result for any input.
            return errors;
        }
    }
}
