using System.Collections.Generic;
using System.Web.Mvc;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    public class EditDefaultCategoryViewModel
    {
        /// <summary>
        /// The items of the default-category drop-down.
        /// </summary>
        public IEnumerable<SelectListItem> Categories { get; set; }
    }
}
