namespace TORRADOR.ExpenseLogger.WebUI.Models.Options
{
    public class SiteOptionsViewModel
    {
        private DatabaseConfigurationViewModel m_databaseConfiguration;

        public EditDeleteCategoryViewModel EditCategories { get; set; }
        public EditDefaultCategoryViewModel EditDefaultCategory { get; set; }

        /// <summary>
        /// Read from the configured connection on first use.
        /// </summary>
        public DatabaseConfigurationViewModel DatabaseConfiguration
        {
            // Built on the first read; later reads return that same instance, and with no setter,
            // binding cannot replace it.
            get { return m_databaseConfiguration ?? (m_databaseConfiguration = new DatabaseConfigurationViewModel()); }
        }
    }
}
