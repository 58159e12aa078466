using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses
{
    /// <summary>
    /// View model for the recurring expense detail page
    /// </summary>
    public class RecurringExpenseViewModel
    {
        /// <summary>
        /// A quick constructor to set defaults to model
        /// </summary>
        public RecurringExpenseViewModel()
        {
            // New models start dated now, with RecurType set to the Select placeholder, so
            // Validate rejects the model until a real type is chosen.
            RecurringExpense = new RecurringExpense
                                   {
                                       ExpenseDate = DateTime.Now,
                                       RecurType =
                                           RecurType.Select
                                   };
        }
        /// <summary>
        /// Recurring expense being viewed / edited. This is the model that the Add and Edit views will use to populate the respective views
        /// </summary>
        public RecurringExpense RecurringExpense { get; set; }

        /// <summary>
        /// Used to store the model to search result and also to determine if this is an add or an edit request
        /// </summary>
        public string SearchModelId { get; set; }

        /// <summary>
        /// Category dropdown. Will be populated based on user's entries
        /// </summary>
        public IEnumerable<SelectListItem> CategoryDropDown { get; set; }

        /// <summary>
        /// Recur Type dropdown. Will include all possible recur types.
        /// </summary>
        public IEnumerable<SelectListItem> RecurTypeDropDown { get; set; }

        /// <summary>
        /// Validate basic model rules such as mandatory and numeric rules
        /// </summary>
        /// <returns>Validation errors (if any)</returns>
        public NameValueCollection Validate(string prefix = "")
        {
            // All rules are checked, so one call can report several field errors, each keyed by
            // prefix plus field name.
            var errors = new NameValueCollection();

            // Only calendar dates are compared, so any time today passes and yesterday fails.
            if (RecurringExpense.ExpenseDate.Date < DateTime.Now.Date)
            {
                errors.Add(prefix + "Date", "Recurring expense date can not be in the past. I can't go back in time yet...");
            }

            // The IsNullOrWhiteSpace check alone would cover the empty case as well.
            if (string.IsNullOrEmpty(RecurringExpense.Description) || string.IsNullOrWhiteSpace(RecurringExpense.Description))
            {
                errors.Add(prefix + "Description", "You really ought to include some description");
            }

            // The Select value is the dropdown placeholder, not a real recurrence.
            if (RecurringExpense.RecurType == RecurType.Select)
            {
                errors.Add(prefix + "RecurType", "When I said 'Select One' I really meant select any other than 'Select One'...english is NOT your strong suit is it?");
            }

            // Zero and negative amounts are both rejected.
            if (RecurringExpense.Amount <= 0)
            {
                errors.Add(prefix + "Amount", "Invalid amount...are you an invalid as well?");
            }

            // A CategoryId of -1 means no category was picked in the dropdown.
            if(RecurringExpense.CategoryId == -1)
            {
                errors.Add(prefix + "CategoryId", "You must select a category");
            }

            // An empty collection means the model passed validation.
            return errors;
        }
        
    }
}
