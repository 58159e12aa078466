namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    /// <summary>
    /// Carries the username and that user's secret question to the password reset page.
    /// </summary>
    public class DisplaySecretQuestionViewModel
    {
        /// <summary>
        /// Username of the user that requested a password reset
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Security question represented as a string
        /// </summary>
        public string SecretQuestion { get; set; }
    }
}
