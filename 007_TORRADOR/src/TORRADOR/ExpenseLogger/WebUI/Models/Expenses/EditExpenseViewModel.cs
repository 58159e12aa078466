/*
 * Holds an expense and the category choices for its edit form, and checks the expense for missing
 * fields, returning errors keyed by field name.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Expenses {
    public class EditExpenseViewModel {
        public Expense ExpenseModel { get; set; }
        public IEnumerable<SelectListItem> CategoryDropDown { get; set; }

        /// <summary>
        /// The prefix is added as it stands, so "ExpenseModel." gives "ExpenseModel.Amount".
        /// ExpenseModel must be set before calling.
        /// </summary>
        public NameValueCollection Validate(string prefix = "") {
            var errors = new NameValueCollection();
            if (ExpenseModel.Amount == 0.0) {
                errors.Add(prefix + "Amount", "Amount cannot be empty");
            }

            // Only null fails here; an empty description passes.
            if (ExpenseModel.Description == null) {
                errors.Add(prefix + "Description", "Description cannot be empty");
            }

            if (ExpenseModel.CategoryID == 0) {
                errors.Add(prefix + "CategoryID", "Please select a category");
            }

            return errors;
        }
    }
}
