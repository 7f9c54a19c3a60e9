using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Controls
{
    /// <summary>
    /// Колонка сумм: в ячейку вводятся только цифры и десятичный разделитель
    /// </summary>
    public class DigitColumn : DataGridViewTextBoxColumn
    {
        public DigitColumn()
        {
            CellTemplate = new DigitCell();
        }
    }

    public class DigitCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            Control editingControl = DataGridView.EditingControl;
            editingControl.KeyPress -= EditingControl_KeyPress;
            editingControl.KeyPress += EditingControl_KeyPress;
        }

        public override void DetachEditingControl()
        {
            if (DataGridView != null && DataGridView.EditingControl != null)
                DataGridView.EditingControl.KeyPress -= EditingControl_KeyPress;
            base.DetachEditingControl();
        }

        private static void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            var textBox = (TextBox)sender;
            e.Handled = !DigitTextBox.IsAllowedChar(e.KeyChar, textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
            if (!e.Handled && (e.KeyChar == '.' || e.KeyChar == ','))
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
        }
    }
}
