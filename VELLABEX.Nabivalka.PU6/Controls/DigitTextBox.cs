/*
 * Keeps a decimal value and its text in step: each text change is parsed into Value, and setting
 * Value from code rewrites Text. Key presses are filtered through FilterKeyPress, which other
 * TextBoxes can also call. It lets through digits, control keys and a single separator with at
 * most two digits after it. Either '.' or ',' is accepted as that separator.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Controls
{
    /// <summary>
    /// Поле ввода суммы: только цифры и один десятичный разделитель. Value - введённое число или null для пустого поля.
    /// </summary>
    public class DigitTextBox : TextBox
    {
        private decimal? value;

        /// <summary>
        /// Нажата клавиша Enter
        /// </summary>
        public event EventHandler EnterKeyDown;

        public event EventHandler ValueChanged;

        [Bindable(true)]
        [DefaultValue(null)]
        public decimal? Value
        {
            get { return value; }
            set
            {
                // Text is rewritten only if it doesn't already parse to the new value. So while
                // the user types, the text stays as entered, for example "12,50" is not changed to
                // "12.5". The Text change raised from here comes back with an equal value and
                // stops, so there is no loop.
                if (this.value != value)
                {
                    this.value = value;
                    string text = value.HasValue ? value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
                    if (ParseText(Text) != value)
                        Text = text;
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text that does not parse, such as a lone separator, sets Value to null.
            Value = ParseText(Text);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Enter is swallowed only when EnterKeyDown has a handler; otherwise the base TextBox
            // gets it as usual.
            if (e.KeyCode == Keys.Enter && EnterKeyDown != null)
            {
                e.SuppressKeyPress = true;
                EnterKeyDown(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            FilterKeyPress(this, e);
        }

        /// <summary>
        /// Пропускает в поле только допустимые символы (и для ячеек DigitColumn)
        /// </summary>
        internal static void FilterKeyPress(TextBox textBox, KeyPressEventArgs e)
        {
            e.Handled = !IsAllowedChar(e.KeyChar, textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
            // Both separators are typed as the culture's own, so "12.5" and "12,5" give the same value.
            if (!e.Handled && (e.KeyChar == '.' || e.KeyChar == ','))
                e.KeyChar = DecimalSeparator[0];
        }

        private static string DecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Цифры, управляющие клавиши и один разделитель не ближе двух цифр от конца
        /// </summary>
        private static bool IsAllowedChar(char c, string text, int selectionStart, int selectionLength)
        {
            // Control characters such as Backspace always pass, so editing is never blocked.
            if (char.IsControl(c) || char.IsDigit(c))
                return true;
            if (c == '.' || c == ',')
            {
                string rest = text.Remove(selectionStart, selectionLength);
                // rest.Length - selectionStart counts the characters that would follow the new
                // separator. For "1234" with the caret at 2 that is 2, which is allowed; with the
                // caret at 1 it is 3, which is rejected. A separator already outside the selection
                // blocks a second one.
                return rest.IndexOf(DecimalSeparator, StringComparison.Ordinal) < 0 && rest.Length - selectionStart <= 2;
            }
            return false;
        }

        private static decimal? ParseText(string text)
        {
            decimal result;
            // Both separator characters map to the culture's own, as in FilterKeyPress. Empty or
            // unparsable text gives null.
            if (!string.IsNullOrEmpty(text) && decimal.TryParse(text.Replace(",", DecimalSeparator).Replace(".", DecimalSeparator),
                NumberStyles.Number, CultureInfo.CurrentCulture, out result))
                return result;
            return null;
        }
    }
}
