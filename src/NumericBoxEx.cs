using System.Globalization;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A numeric box that takes only what can become a number within its limits: digits, a sign
    /// only when Minimum is negative, a decimal separator only when DecimalPlaces allows decimals,
    /// and no keystroke that would leave the number above Maximum, below a negative Minimum or
    /// with more decimals than DecimalPlaces. A number typed below a positive Minimum is still
    /// taken while it is being written, and is raised to Minimum when the box validates.
    /// </summary>
    public class NumericBoxEx : NumericUpDown
    {
        protected override void OnTextBoxKeyPress(object source, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
            {
                base.OnTextBoxKeyPress(source, e);
                return;
            }

            TextBox box = source as TextBox;
            string candidate = box == null
                ? Text + e.KeyChar
                : box.Text.Substring(0, box.SelectionStart) + e.KeyChar + box.Text.Substring(box.SelectionStart + box.SelectionLength);

            if (!AcceptsText(candidate))
            {
                e.Handled = true;
                return;
            }
            base.OnTextBoxKeyPress(source, e);
        }

        /// <summary>
        /// True when the text, as typed so far, can still become a number within the limits: ""
        /// and a lone "-" (with a negative Minimum) are unfinished numbers.
        /// </summary>
        public bool AcceptsText(string text)
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            string separator = format.NumberDecimalSeparator;

            if (text.Length == 0) return true;
            bool negative = text.StartsWith(format.NegativeSign);
            if (negative && Minimum >= 0) return false;
            string digits = negative ? text.Substring(format.NegativeSign.Length) : text;
            if (digits.Length == 0) return true;

            int separatorAt = digits.IndexOf(separator);
            if (separatorAt >= 0)
            {
                if (DecimalPlaces == 0) return false;
                if (digits.Length - separatorAt - separator.Length > DecimalPlaces) return false;
                digits = digits.Remove(separatorAt, separator.Length);
                if (digits.Length == 0) return true;
            }
            foreach (char c in digits)
            {
                if (c < '0' || c > '9') return false;
            }

            decimal value;
            if (!decimal.TryParse(text + (text.EndsWith(separator) ? "0" : ""), NumberStyles.Number, format, out value))
                return false;
            if (value > Maximum) return false;
            return !negative || value >= Minimum;
        }
    }
}
