using System.Collections.Specialized;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    public class AddCategoryViewModel
    {
        public AddCategoryViewModel()
        {
            // Created up front so that Validate and model binding never meet a null Category.
            Category = new Category();
        }

        public Category Category { get; set; }

        /// <summary>
        /// prefix is put before the key, so that "New." gives "New.Description" for a model bound
        /// under that prefix.
        /// </summary>
        public NameValueCollection Validate(string prefix = "")
        {
            var errors = new NameValueCollection();
            if (string.IsNullOrWhiteSpace(Category.Description))
            {
                errors.Add(prefix + "Description", "Category name cannot be empty");
            }
            return errors;
        }
    }
}
