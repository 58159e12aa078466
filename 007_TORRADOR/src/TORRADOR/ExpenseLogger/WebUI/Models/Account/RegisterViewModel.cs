using System.Collections.Specialized;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    public class RegisterViewModel
    {
        [DisplayName("Full name")]
        public string FullName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        [DisplayName("Confirm password")]
        public string ConfirmPassword { get; set; }
        public string Email { get; set; }
        [DisplayName("Secret question")]
        public string SecretQuestion { get; set; }
        [DisplayName("Secret answer")]
        public string SecretAnswer { get; set; }

        /// <summary>
        /// Whether the captcha was answered; set from the captcha validator's verdict.
        /// </summary>
        public bool ReCaptcha { get; set; }

        /// <summary>
        /// Maps a field name to its message; an empty collection means the model is valid.
        /// </summary>
        public NameValueCollection Validate()
        {
            var errors = new NameValueCollection();

            // FullName and Username reject whitespace-only values, but the secret question and
            // answer only reject empty ones, so "  " passes those.
            if (string.IsNullOrWhiteSpace(FullName))
            {
                errors.Add("FullName", "Surely you must have a full name");
            }

            if (string.IsNullOrWhiteSpace(Username))
            {
                errors.Add("Username", "Username cannot be empty");
            }

            // Confirmation is compared only once the length passes, so a short password yields a
            // single error; "abc12" (5 characters) fails.
            if (string.IsNullOrEmpty(Password) || Password.Length < 6)
            {
                errors.Add("Password", "Password must be atleast 6 characters");
            }
            else if (Password != ConfirmPassword)
            {
                errors.Add("ConfirmPassword", "Passwords do not match");
            }

            // Exactly one @, no whitespace and at least one character on each side: "a@b" passes,
            // "a@b@c" and "a b@c" fail.
            if (string.IsNullOrEmpty(Email) || !Regex.IsMatch(Email, @"^[^@\s]+@[^@\s]+$"))
            {
                errors.Add("Email", "A valid email address is required");
            }

            if (string.IsNullOrEmpty(SecretQuestion))
            {
                errors.Add("SecretQuestion", "Secret Question cannot be empty");
            }

            if (string.IsNullOrEmpty(SecretAnswer))
            {
                errors.Add("SecretAnswer", "The whole point of the secret question is that it have an answer");
            }

            if (!ReCaptcha)
            {
                errors.Add("ReCaptcha", "The captcha answer was wrong");
            }

            return errors;
        }
    }
}
