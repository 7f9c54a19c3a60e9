/*
 * A grid column whose cells filter the characters typed while a cell is being edited. On each edit
 * start, the cell template attaches a KeyPress handler to the grid's editing control, and it
 * removes the handler on detach. Every key is passed to DigitTextBox.FilterKeyPress.
 */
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
            // The grid reuses one editing control across cells and edits, so the handler is
            // removed first. This keeps exactly one subscription and stops keys from being
            // filtered twice.
            editingControl.KeyPress -= EditingControl_KeyPress;
            editingControl.KeyPress += EditingControl_KeyPress;
        }

        public override void DetachEditingControl()
        {
            if (DataGridView != null && DataGridView.EditingControl != null)
                DataGridView.EditingControl.KeyPress -= EditingControl_KeyPress;
            base.DetachEditingControl();
        }

        /// <summary>
        /// Static, so the same delegate is removed here as was added, whichever cell instance
        /// attached it.
        /// </summary>
        private static void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The cast relies on the text box cell's editing control being a TextBox.
            DigitTextBox.FilterKeyPress((TextBox)sender, e);
        }
    }
}
