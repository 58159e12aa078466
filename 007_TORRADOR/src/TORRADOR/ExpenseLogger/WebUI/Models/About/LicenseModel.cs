/*
 * Carries a license's display name and the path of its page.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.About {
    public class LicenseModel {
        public string Name { get; set; }
        public string RelativePath { get; set; }
    }
}
