namespace TORRADOR.ExpenseLogger.WebUI.Models.Setup
{
    /// <summary>
    /// View model for the Setup\index page
    /// </summary>
    public class HomeViewModel
    {
        /// <summary>
        /// Server address
        /// </summary>
        public string Server
        {
            // This value, along with the username and password, comes from the setup page form.
            get;
            set;
        }

        /// <summary>
        /// Database username
        /// </summary>
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// Database password
        /// </summary>
        public string Password
        {
            get;
            set;
        }
    }
}
