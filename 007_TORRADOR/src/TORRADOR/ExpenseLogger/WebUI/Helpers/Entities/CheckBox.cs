/*
 * Describes one checkbox by its submitted value, label text, checked state and enabled state; the
 * setters are private, so these can only be set through the constructors.
 */
namespace TORRADOR.ExpenseLogger.WebUI.Helpers.Entities
{
    public class CheckBox
    {
        #region Properties

        public string Value { get; private set; }
        public string DisplayText { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsEnabled { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// This form always leaves the box enabled; use the four-argument constructor to create a
        /// disabled one.
        /// </summary>
        public CheckBox(string value, string displayText, bool isChecked)
        {
            Value = value;
            DisplayText = displayText;
            IsChecked = isChecked;
            IsEnabled = true;
        } // !CheckBox(string, string, bool)

        public CheckBox(string value, string displayText, bool isChecked, bool isEnabled)
        {
            Value = value;
            DisplayText = displayText;
            IsChecked = isChecked;
            IsEnabled = isEnabled;
        } // !CheckBox(string, string, bool, bool)

        #endregion
    } // !CheckBox
} // !TORRADOR.ExpenseLogger.WebUI.Helpers.Entities
