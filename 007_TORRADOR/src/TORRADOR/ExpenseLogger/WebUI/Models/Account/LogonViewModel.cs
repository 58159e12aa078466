/*
 * Carries the logon form's fields between view and controller: the credentials, a remember-me flag
 * and whether setup is complete.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Models.Account
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    public class LogonViewModel
    {
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// DisplayName sets the label text that MVC label helpers show for this checkbox.
        /// </summary>
        [DisplayName("I keep forgetting passwords, so remember me")]
        public bool RememberMe { get; set; }

        public bool IsSetupComplete { get; set; } // used by views
    }
}
