using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Shared
{
    /// <summary>
    /// Amounts spent, each under its label (a description, a day or a month).
    /// </summary>
    public class SpendListViewModel
    {
        public string Title { get; set; }
        public Dictionary<string, double> SpendList { get; set; }
        public SpendListType Type { get; set; }
    }
}
