/*
 * Shows the charge rows of a PU6ViewModel in a grid and binds a total-contribution box to the same
 * view model, then steers keyboard focus from one editable place to the next. Bind must run before
 * UpdateStatusCharges, SelectFirstPaymentSum or the Enter handling, because they all read the
 * stored view model. An EditPU6ViewModel leaves rows and the total box editable, while any other
 * view model makes both read-only. Focus moves from editable PaymentSum cells to the total box and
 * finally to the host's save button, which the host reaches through the SelectSaveButton event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Controls
{
    public partial class PU6ChargeControl : UserControl
    {
        private List<string> months = new List<string>()
                                          {
                                              "Январь",
                                              "Февраль",
                                              "Март",
                                              "Апрель",
                                              "Май",
                                              "Июнь",
                                              "Июль",
                                              "Август",
                                              "Сентябрь",
                                              "Октябрь",
                                              "Ноябрь",
                                              "Декабрь",
                                              "ИТОГО"
                                          };

        private PU6ViewModel viewModel;

        /// <summary>
        /// Raised when focus should pass beyond this control, so a subscriber can move it to the
        /// save button; with no subscriber nothing happens.
        /// </summary>
        public event EventHandler SelectSaveButton;

        public PU6ChargeControl()
        {
            InitializeComponent();
            // Turning off column generation keeps only the three designer columns, so column index
            // 1 used below is always the PaymentSum column.
            dgvAccruals.AutoGenerateColumns = false;
            tbContribution.MaxLength = 15;
            dgvAccruals.KeyUp += dgvAccruals_KeyUp;
            tbContribution.EnterKeyDown += tbContribution_EnterKeyDown;
        }

        void tbContribution_EnterKeyDown(object sender, EventArgs e)
        {
            if (SelectSaveButton != null)
            {
                SelectSaveButton(this, EventArgs.Empty);
            }
        }

        public void Bind(PU6ViewModel viewModel)
        {
            this.viewModel = viewModel;
            dgvAccruals.DataSource = viewModel.Charges;
            // Value and Text are both bound to Contribution, so typing into the box updates the
            // view model on each property change.
            tbContribution.DataBindings.Add("Value", viewModel, "Contribution", true, DataSourceUpdateMode.OnPropertyChanged);
            tbContribution.DataBindings.Add("Text", viewModel, "Contribution", true, DataSourceUpdateMode.OnPropertyChanged);
            // Only the edit view model exposes ContributionAccess, so enabling of the box is bound
            // just in that case.
            if (viewModel is EditPU6ViewModel)
                tbContribution.DataBindings.Add("Enabled", viewModel, "ContributionAccess", true, DataSourceUpdateMode.OnPropertyChanged);
            if (!(viewModel is EditPU6ViewModel))
            {
                dgvAccruals.ReadOnly = true;
                tbContribution.ReadOnly = true;
                // In read-only mode every row asks for its height here and gets a fixed 17 pixels.
                dgvAccruals.RowHeightInfoNeeded += dgvAccruals_RowHeightInfoNeeded;
            }
        }

        void dgvAccruals_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            e.Height = 17;
        }

        void dgvAccruals_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SelectNextControl();
            }
        }

        /// <summary>
        /// Has an effect only in edit mode, where the view model first recomputes which charges are
        /// editable and then zeroes contributions.
        /// </summary>
        public void UpdateStatusCharges()
        {
            if (viewModel is EditPU6ViewModel)
            {
                ((EditPU6ViewModel)viewModel).UpdateStatusCharges();
                ((EditPU6ViewModel)viewModel).SetZeroContributionInCharges();
                foreach (DataGridViewRow row in dgvAccruals.Rows)
                {
                    // Assumes every grid row is bound to a ChargeViewModel. Non-editable rows are
                    // locked and greyed, and editable rows are reopened and whitened, so repeated
                    // calls stay consistent.
                    if (!((ChargeViewModel)row.DataBoundItem).IsEdit)
                    {
                        row.ReadOnly = true;
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    else
                    {
                        row.ReadOnly = false;
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                }
            }
        }

        public void SelectFirstPaymentSum()
        {
            var selected = false;
            var index = 0;
            dgvAccruals.ClearSelection();
            // The counter ties the position in Charges to the grid row, so this needs the grid
            // rows in the same order as the bound list.
            foreach (ChargeViewModel item in viewModel.Charges)
            {
                if (item.IsEdit)
                {
                    dgvAccruals.CurrentCell = dgvAccruals.Rows[index].Cells[1];
                    selected = true;
                    break;
                }
                index++;
            }
            if (selected)
            {
                dgvAccruals.Focus();
            }
            else
            {
                // If no row is editable, focus goes to the total box when it is enabled, and
                // otherwise to the save button through the event.
                if (tbContribution.Enabled)
                {
                    tbContribution.Focus();
                }
                else
                {
                    if (SelectSaveButton != null)
                    {
                        SelectSaveButton(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void SelectSave()
        {
            if (SelectSaveButton != null)
            {
                SelectSaveButton(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Enter in the grid searches from the current row onward for an editable charge and
        /// selects its PaymentSum cell. For example, with rows 3 and 4 locked and row 5 editable,
        /// pressing Enter on row 3 lands on row 5.
        /// </summary>
        private void SelectNextControl()
        {
            if (dgvAccruals.CurrentCell == null)
            {
                return;
            }
            var currentIndex = dgvAccruals.CurrentCell.RowIndex;
            var selected = false;
            dgvAccruals.ClearSelection();
            for (var i = currentIndex; i < viewModel.Charges.Count; i++)
            {
                if (viewModel.Charges[i].IsEdit)
                {
                    dgvAccruals.CurrentCell = dgvAccruals.Rows[i].Cells[1];
                    selected = true;
                    break;
                }
            }
            if (selected)
            {
                dgvAccruals.Focus();
            }
            else
            {
                // When no editable row lies ahead, the total box receives focus even if it is
                // disabled.
                tbContribution.Focus();
            }
        }
    }
}
