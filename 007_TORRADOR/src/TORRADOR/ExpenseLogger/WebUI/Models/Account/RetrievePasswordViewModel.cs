using System.Collections.Specialized;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    public class RetrievePasswordViewModel
    {
        public string Username { get; set; }
        public string SecretAnswer { get; set; }

        /// <summary>
        /// Checks the answer against the secret answer of the user the username names.
        /// </summary>
        public NameValueCollection Validate(User user)
        {
            var errors = new NameValueCollection();

            // With no user, only the username error is reported; the answer is not checked.
            if (user == null)
            {
                errors.Add("Username", "No user with that username exists");
            }
            else if (!string.Equals(user.SecretAnswer, SecretAnswer))
            {
                errors.Add("SecretAnswer", "That is not the answer to your secret question");
            }

            return errors;
        }
    }
}
