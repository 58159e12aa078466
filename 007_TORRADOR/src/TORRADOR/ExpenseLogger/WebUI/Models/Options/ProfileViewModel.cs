/*
 * Backs the profile form: it wraps a user, builds the category drop-down with the user's default
 * category preselected, and validates the password, name and secret question fields, returning
 * errors keyed by prefix plus field name.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Options {
    public class ProfileViewModel {
        private User m_user;

        public ProfileViewModel() { }

        public ProfileViewModel(User user, IEnumerable<Category> categories) {
            m_user = user;
            // The query is lazy: it runs again on each enumeration and reads m_user at that time.
            // First() throws if the user has no UsersCategories entries.
            Categories = from c in categories
                         select new SelectListItem {
                             Text = c.Description,
                             Value = c.Id.ToString(),
                             Selected = ((from x in m_user.UsersCategories select x.DefaultCategoryID).First() == c.Id)
                         };
        }

        public IEnumerable<SelectListItem> Categories { get; set; }
        public int DefaultCategory { get; set; }

        public User User {
            get { return m_user; }
            set { m_user = value; }
        }

        public NameValueCollection Validate(string keyPrefix) {
            NameValueCollection errors = new NameValueCollection();

            string key = keyPrefix + "Password";
            // A null or empty password skips the length rule; "abc" (3 characters) fails it.
            if (!string.IsNullOrEmpty(User.Password)) {
                if (User.Password.Length < 6) {
                    errors.Add(key, "Password must be atleast 6 characters");
                }
            }

            key = keyPrefix + "Name";
            // Null, empty or whitespace-only names fail.
            if (string.IsNullOrWhiteSpace(User.Name) || string.IsNullOrEmpty(User.Name)) {
                errors.Add(key, "Surely you must have a full name");
            }

            key = keyPrefix + "SecretQuestion";
            if (string.IsNullOrEmpty(User.SecretQuestion)) {
                errors.Add(key, "Secret Question cannot be empty");
            }

            key = keyPrefix + "SecretAnswer";
            if (string.IsNullOrEmpty(User.SecretAnswer)) {
                errors.Add(key, "The whole point of the secret question is that it have an answer");
            }

            return errors;
        }
    }
}
