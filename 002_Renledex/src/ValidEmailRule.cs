/*
 * A WPF validation rule that passes a value only when its text parses as a mail address equal to
 * the whole input.
 */
using System.Windows.Controls;
using System.Globalization;
using System.Net.Mail;

namespace Renledex
{

    public class ValidEmailRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (IsValidEmail(value.ToString()))
                return new ValidationResult(true, ""); //empty string is used to prevent the exception tab
            else
                return new ValidationResult(false, "Email address is not in valid format.");
        }

        //https://stackoverflow.com/questions/5342375/regex-email-validation
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new MailAddress(email);
                // Text with a display name still parses, but Address holds only the address part,
                // so the mismatch rejects it.
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

    }
}
