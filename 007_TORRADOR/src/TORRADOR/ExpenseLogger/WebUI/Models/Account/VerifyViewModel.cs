namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    public class VerifyViewModel
    {
        /// <summary>
        /// The code from the verification mail link, posted back together with the account's
        /// password.
        /// </summary>
        public string VerificationCode { get; set; }
        public string Password { get; set; }
    }
}
