using System.Collections.Generic;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    /// <summary>
    /// The categories list, with at most one row being edited or confirmed for deletion (-1:
    /// none). Only the current user's own categories may be edited or deleted.
    /// </summary>
    public class EditDeleteCategoryViewModel
    {
        public EditDeleteCategoryViewModel()
        {
            EditCategoryId = -1;
            DeleteCategoryId = -1;
        }

        public IEnumerable<Category> Categories { get; set; }
        public int CurrentUserId { get; set; }
        public int EditCategoryId { get; set; }
        public int DeleteCategoryId { get; set; }
    }
}
