/*
 * Runs the main window, which shows a grid of PU-6 forms bound to one OperativeViewModel, filter
 * inputs, action buttons, a read-only panel for the current row's form, and quarter totals from a
 * LastQuarterInfoViewModel. The constructor builds the bindings, and OnLoad loads the data, places
 * the check-all box and shows the current row. Changes flow from each view model's PropertyChanged
 * into MVVMHelper.ReadBindings. A change of CurrentPU6Form rebuilds the detail panel. Actions that
 * change stored data end in UpdateData or in rebinding the quarter totals. The field shownPU6Id
 * keeps the same row from being reloaded on every selection event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.Common.VELLABEXDictionary;
using VELLABEX.Nabivalka.PU6.Controls;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.FormationPU6;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Главное окно: формы ПУ-6, не вошедшие в пачки, фильтр, выбранная форма и сведения за квартал
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Readonly because every binding in BindOperativeViewModel is attached to this single
        /// instance for the whole life of the window.
        /// </summary>
        private readonly OperativeViewModel operativeViewModel = new OperativeViewModel();
        /// <summary>
        /// Replaced by each call to BindLastQuarterInfoViewModel. The old instance is unhooked
        /// there first.
        /// </summary>
        private LastQuarterInfoViewModel lastQuarterInfoViewModel;

        /// <summary>
        /// Filled in the constructor with one image for each of VALID, INVALID and NOTCHECKED.
        /// CellFormatting looks images up here by the cell's status value, so the images are built
        /// once rather than on each paint.
        /// </summary>
        private readonly Dictionary<PU6ValidStatus, Image> statusImages = new Dictionary<PU6ValidStatus, Image>();

        /// <summary>
        /// Форма, показанная под таблицей; -1 - ни одной.
        /// </summary>
        private long shownPU6Id = -1;

        public MainForm()
        {
            // Must run first: the controls bound below are created here.
            InitializeComponent();
            Text = "ПУ-6, версия " + PU6Version.Instance.DisplayVersion;

            statusImages.Add(PU6ValidStatus.VALID, StatusImages.Create(PU6ValidStatus.VALID));
            statusImages.Add(PU6ValidStatus.INVALID, StatusImages.Create(PU6ValidStatus.INVALID));
            statusImages.Add(PU6ValidStatus.NOTCHECKED, StatusImages.Create(PU6ValidStatus.NOTCHECKED));

            // Only the bindings are set up here. Data is loaded later, in OnLoad.
            BindOperativeViewModel();
            BindLastQuarterInfoViewModel();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The grid's DataSource is operativeViewModel.PU6Forms, so whatever Update loads there
            // appears in the grid.
            operativeViewModel.Update();
            // Runs after the data load because the header rectangle depends on the grid's final
            // layout.
            PlaceCheckAllBox();
            // shownPU6Id starts at -1, so a first row with a real id is loaded. With an empty grid
            // the id is also -1, and nothing is loaded.
            ShowCurrentRow(false);
        }

        #region Привязка
        private void BindOperativeViewModel()
        {
            // With OnPropertyChanged, each keystroke is written into the view model at once. The
            // list is only refiltered by btnFilter_Click.
            tbFilterLastName.DataBindings.Add("Text", operativeViewModel, "FilterLastName", true, DataSourceUpdateMode.OnPropertyChanged);
            tbFilterEnsuranceNumber.DataBindings.Add("Text", operativeViewModel, "FilterEnsuranceNumber", true, DataSourceUpdateMode.OnPropertyChanged);
            tbFilterActivityTypeCode.DataBindings.Add("Text", operativeViewModel, "FilterActivityTypeCode", true, DataSourceUpdateMode.OnPropertyChanged);
            tbFilterTariff.DataBindings.Add("Text", operativeViewModel, "FilterTariff", true, DataSourceUpdateMode.OnPropertyChanged);
            ComboBoxBinding.Bind(cbFilterQuarter, operativeViewModel.QuarterDataSource, "Quarter", operativeViewModel, "FilterQuarter");
            ComboBoxBinding.Bind(cbFilterYear, operativeViewModel.YearDataSource, "Year", operativeViewModel, "FilterYear");
            ComboBoxBinding.Bind(cbFilterPU6Type, operativeViewModel.PU6TypeDataSource, "PU6Type", operativeViewModel, "FilterPU6Type");
            // The date picker is not bound. Its checkbox and value are translated by hand through
            // ReadFilterFillDate and ShowFilterFillDate, with DateTime.MinValue meaning no date.
            dtpFilterFillDate.ValueChanged += dtpFilterFillDate_ValueChanged;

            // DataSourceUpdateMode.Never makes these bindings one-way: the model drives the
            // controls, and nothing is written back.
            btnEdit.DataBindings.Add("Enabled", operativeViewModel, "EditEnabled", true, DataSourceUpdateMode.Never);
            btnDelete.DataBindings.Add("Enabled", operativeViewModel, "DeleteEnabled", true, DataSourceUpdateMode.Never);
            btnValidate.DataBindings.Add("Enabled", operativeViewModel, "ValidateEnabled", true, DataSourceUpdateMode.Never);
            btnPrint.DataBindings.Add("Enabled", operativeViewModel, "PrintEnabled", true, DataSourceUpdateMode.Never);
            btnUnload.DataBindings.Add("Enabled", operativeViewModel, "UnloadEnabled", true, DataSourceUpdateMode.Never);
            lblCountShowedForms.DataBindings.Add("Text", operativeViewModel, "CountShowedForms", true, DataSourceUpdateMode.Never);
            // The check-all box is two-way: ticking it writes IsCheckAll, and the model can clear
            // it, as the filter and delete handlers do.
            chbCheckAll.DataBindings.Add("Checked", operativeViewModel, "IsCheckAll", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCurrentErrors.DataBindings.Add("Text", operativeViewModel, "CurrentErrorTextPU6Form", true, DataSourceUpdateMode.Never);

            dgvPU6Forms.DataSource = operativeViewModel.PU6Forms;

            // From here on, every property the model announces is pushed to the bound controls by
            // the handler below.
            operativeViewModel.PropertyChanged += operativeViewModel_PropertyChanged;
        }

        private void BindLastQuarterInfoViewModel()
        {
            if (lastQuarterInfoViewModel != null)
            {
                // Unhooks the old instance so it cannot keep calling this window's handler and
                // recalculating after it is replaced.
                lastQuarterInfoViewModel.PropertyChanged -= lastQuarterInfoViewModel_PropertyChanged;
            }
            // Clears the old model's bindings in the group box so the new ones are not added next
            // to stale ones.
            MVVMHelper.RemoveAllInnerDatabindings(grbLastQuarter);

            // Each call builds and binds a new instance from scratch. This is how deleting and
            // UpdateData refresh the quarter totals.
            lastQuarterInfoViewModel = new LastQuarterInfoViewModel();
            ComboBoxBinding.Bind(cbLastQuarterYear, lastQuarterInfoViewModel.YearDataSource, "Year", lastQuarterInfoViewModel, "FilterYear");
            ComboBoxBinding.Bind(cbLastQuarterQuarter, lastQuarterInfoViewModel.QuarterDataSource, "Quarter", lastQuarterInfoViewModel, "FilterQuarter");
            ComboBoxBinding.Bind(cbLastQuarterTariff, lastQuarterInfoViewModel.TariffDataSource, "Tariff", lastQuarterInfoViewModel, "FilterTariff");
            lblLastQuarterFormsCount.DataBindings.Add("Text", lastQuarterInfoViewModel, "FormsCount", true, DataSourceUpdateMode.Never);
            lblLastQuarterPaymentSum.DataBindings.Add("Text", lastQuarterInfoViewModel, "PaymentSum", true, DataSourceUpdateMode.Never);
            lblLastQuarterContributionSum.DataBindings.Add("Text", lastQuarterInfoViewModel, "ContributionSum", true, DataSourceUpdateMode.Never);
            lblLastQuarterContribution.DataBindings.Add("Text", lastQuarterInfoViewModel, "Contribution", true, DataSourceUpdateMode.Never);

            lastQuarterInfoViewModel.PropertyChanged += lastQuarterInfoViewModel_PropertyChanged;
        }

        /// <summary>
        /// Показывает выбранную форму только для чтения.
        /// </summary>
        private void BindCurrentPU6Form()
        {
            // This is null when no row is current, for example after SetActivePU6Form(-1).
            PU6ViewModel pu6 = operativeViewModel.CurrentPU6Form;

            // Old bindings and the charge control are cleared before the null check, so the
            // previous form's charge control is discarded even when no new form follows.
            MVVMHelper.RemoveAllInnerDatabindings(panelCurrentForm);
            ReplaceChargeControl();
            if (pu6 == null)
            {
                return;
            }

            tbCurrentEnsuranceNumber.DataBindings.Add("Text", pu6, "EnsuranceNumber", true, DataSourceUpdateMode.Never);
            tbCurrentLastName.DataBindings.Add("Text", pu6, "LastName", true, DataSourceUpdateMode.Never);
            tbCurrentFirstName.DataBindings.Add("Text", pu6, "FirstName", true, DataSourceUpdateMode.Never);
            tbCurrentMiddleName.DataBindings.Add("Text", pu6, "MiddleName", true, DataSourceUpdateMode.Never);
            tbCurrentProfession.DataBindings.Add("Text", pu6, "Profession", true, DataSourceUpdateMode.Never);
            tbCurrentActivityTypeCode.DataBindings.Add("Text", pu6, "ActivityTypeCode", true, DataSourceUpdateMode.Never);
            tbCurrentTariff.DataBindings.Add("Text", pu6, "Tariff", true, DataSourceUpdateMode.Never);
            tbCurrentPhone.DataBindings.Add("Text", pu6, "Phone", true, DataSourceUpdateMode.Never);
            // Binds the charge control just created by ReplaceChargeControl, not the disposed one.
            pu6ChargeControl.Bind(pu6);
        }

        /// <summary>
        /// Под Mono снятые привязки продолжают записывать значение поля в прежнюю модель, поэтому для каждой формы
        /// создаётся новый элемент начислений: показанная сумма не должна попасть в пустую модель "формы не выбрано".
        /// </summary>
        private void ReplaceChargeControl()
        {
            // Copies Name and TabIndex from the old control so the replacement keeps its place in
            // the designer's layout and tab order.
            var chargeControl = new PU6ChargeControl
            {
                Dock = DockStyle.Fill,
                Name = pu6ChargeControl.Name,
                TabIndex = pu6ChargeControl.TabIndex
            };
            grbCurrentForm.Controls.Remove(pu6ChargeControl);
            // The old control is removed from the group box before disposal, so the group box
            // never holds a disposed child.
            pu6ChargeControl.Dispose();
            grbCurrentForm.Controls.Add(chargeControl);
            // BringToFront moves the control to the front of the z-order, which docks it last.
            // That lets Fill take only the space left by the group box's other docked controls.
            chargeControl.BringToFront();
            pu6ChargeControl = chargeControl;
        }

        private void operativeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(this, operativeViewModel, e.PropertyName);
            // Only these two properties need extra work here: the detail panel is rebuilt by hand,
            // and the date picker has no binding.
            switch (e.PropertyName)
            {
                case "CurrentPU6Form":
                    BindCurrentPU6Form();
                    break;
                case "FilterFillDate":
                    ShowFilterFillDate();
                    break;
            }
        }

        private void lastQuarterInfoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(grbLastQuarter, lastQuarterInfoViewModel, e.PropertyName);

            // Сведения пересчитываются при смене любого фильтра; сами они об изменении не сообщают.
            lastQuarterInfoViewModel.Calculate();
            // These names match the label bindings set up in BindLastQuarterInfoViewModel.
            foreach (string propertyName in new[] { "FormsCount", "PaymentSum", "ContributionSum", "Contribution" })
            {
                MVVMHelper.ReadBindings(grbLastQuarter, lastQuarterInfoViewModel, propertyName);
            }
        }
        #endregion

        #region Фильтр
        private void dtpFilterFillDate_ValueChanged(object sender, EventArgs e)
        {
            ReadFilterFillDate();
        }

        /// <summary>
        /// Дата без флажка - фильтр по дате выключен.
        /// </summary>
        private void ReadFilterFillDate()
        {
            // Value.Date drops the time of day: a checked 15.03 at 14:30 filters by 15.03 at
            // 00:00. An unchecked box stores DateTime.MinValue.
            operativeViewModel.FilterFillDate = dtpFilterFillDate.Checked ? dtpFilterFillDate.Value.Date : DateTime.MinValue;
        }

        private void ShowFilterFillDate()
        {
            // DateTime.MinValue is the model's "no date" value, shown as an unchecked picker.
            if (operativeViewModel.FilterFillDate == DateTime.MinValue)
            {
                dtpFilterFillDate.Checked = false;
            }
            else
            {
                dtpFilterFillDate.Value = operativeViewModel.FilterFillDate;
                dtpFilterFillDate.Checked = true;
            }
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // Mono не сообщает о смене флажка даты, поэтому она читается перед отбором.
            ReadFilterFillDate();
            // The check-all box is cleared before the list is rebuilt, so it does not stay ticked
            // over a different set of rows.
            operativeViewModel.IsCheckAll = false;
            operativeViewModel.Filter();
        }

        private void btnResetFilter_Click(object sender, EventArgs e)
        {
            operativeViewModel.IsCheckAll = false;
            // ResetFilter alone does not rebuild the list. Filter must follow it.
            operativeViewModel.ResetFilter();
            operativeViewModel.Filter();
        }
        #endregion

        #region Таблица форм ПУ-6
        private void dgvPU6Forms_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A RowIndex of -1 is the header row. The `is` test skips null and non-status values,
            // which then keep the default formatting.
            if (e.ColumnIndex == validStatusColumn.Index && e.RowIndex >= 0 && e.Value is PU6ValidStatus)
            {
                var status = (PU6ValidStatus)e.Value;
                // Replaces the enum value with its cached image. FormattingApplied tells the grid
                // the value needs no further conversion.
                e.Value = statusImages[status];
                e.FormattingApplied = true;
                // The tooltip is set cell by cell, each time that cell is formatted.
                dgvPU6Forms.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = GetStatusText(status);
            }
        }

        private static string GetStatusText(PU6ValidStatus status)
        {
            switch (status)
            {
                case PU6ValidStatus.VALID:
                    return "Проверена, ошибок нет";
                case PU6ValidStatus.INVALID:
                    return "Проверена, есть ошибки";
                // Covers NOTCHECKED and any other value.
                default:
                    return "Не проверялась";
            }
        }

        /// <summary>
        /// Флажок строки передаётся в модель сразу, а не по уходу из строки.
        /// </summary>
        private void dgvPU6Forms_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Only the checkbox column is committed early. Other columns keep the grid's usual
            // commit on leaving the cell.
            if (dgvPU6Forms.IsCurrentCellDirty && dgvPU6Forms.CurrentCell.ColumnIndex == isCheckColumn.Index)
            {
                // After the commit, the checked flag is already in the row's DgvPU6ViewModel, so
                // GetCheckedPU6Ids sees it without leaving the row.
                dgvPU6Forms.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Mono не сообщает о правке флажка, поэтому щелчок по нему фиксируется сразу.
        /// </summary>
        private void dgvPU6Forms_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The RowIndex >= 0 test excludes the header cell, where the check-all box sits.
            if (e.ColumnIndex == isCheckColumn.Index && e.RowIndex >= 0)
            {
                dgvPU6Forms.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvPU6Forms_SelectionChanged(object sender, EventArgs e)
        {
            // Passing false skips reloading while the current row's form is already shown.
            ShowCurrentRow(false);
        }

        /// <summary>
        /// Показывает форму текущей строки; без строки - пустую форму.
        /// </summary>
        private void ShowCurrentRow(bool always)
        {
            DataGridViewRow row = dgvPU6Forms.CurrentRow;
            // pu6Id becomes -1 when there is no current row or its bound item is not a
            // DgvPU6ViewModel.
            DgvPU6ViewModel pu6 = row != null ? row.DataBoundItem as DgvPU6ViewModel : null;
            long pu6Id = pu6 != null ? pu6.PU6Id : -1;

            // For example, clicking another cell of the same row leaves the id equal to
            // shownPU6Id, so no reload happens. Passing always=true reloads anyway, as after
            // validation.
            if (always || pu6Id != shownPU6Id)
            {
                shownPU6Id = pu6Id;
                operativeViewModel.SetActivePU6Form(pu6Id);
            }
        }

        private void SelectRow(long pu6Id)
        {
            // Форма с тем же номером могла измениться, поэтому читается заново.
            shownPU6Id = -1;
            int index = operativeViewModel.GetIndexRow(pu6Id);
            // GetIndexRow's result is range-checked against the grid, so an id that is not in the
            // list leaves the current cell unchanged.
            if (index >= 0 && index < dgvPU6Forms.Rows.Count)
            {
                // Moving the current cell raises SelectionChanged, which may already load the
                // form. The explicit call below covers the case where the current row did not
                // change.
                dgvPU6Forms.CurrentCell = dgvPU6Forms.Rows[index].Cells[pu6TypeColumn.Index];
            }
            ShowCurrentRow(false);
        }

        private void dgvPU6Forms_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            PlaceCheckAllBox();
        }

        private void dgvPU6Forms_Scroll(object sender, ScrollEventArgs e)
        {
            PlaceCheckAllBox();
        }

        /// <summary>
        /// Флажок "выбрать все" лежит поверх заголовка столбца флажков.
        /// </summary>
        private void PlaceCheckAllBox()
        {
            // Row index -1 means the column header. cutOverflow=true clips the rectangle to its
            // visible part, so a header scrolled partly out of view gets narrower.
            Rectangle header = dgvPU6Forms.GetCellDisplayRectangle(isCheckColumn.Index, -1, true);
            // The box is hidden when it does not fit: a visible header 10 px wide hides a 15 px
            // box.
            chbCheckAll.Visible = header.Width > chbCheckAll.Width;
            // Centres the box in the header. The grid's Left and Top are added because the
            // rectangle is relative to the grid. For example, X=40, Width=30 and a 14 px box give
            // an offset of 48 from the grid's left edge.
            chbCheckAll.Location = new Point(dgvPU6Forms.Left + header.X + (header.Width - chbCheckAll.Width) / 2,
                dgvPU6Forms.Top + header.Y + (header.Height - chbCheckAll.Height) / 2);
            // Keeps the box drawn over the grid, which would otherwise cover it.
            chbCheckAll.BringToFront();
        }
        #endregion

        #region Кнопки
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Add starts with no view model. The handler is attached before Create, so the finish
            // event is not missed.
            var manager = new FormationPU6FormManager(ChangeType.Add, null);
            manager.FinishCreatingForm += manager_FinishCreatingForm;
            manager.Create();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            List<long> pu6Ids = operativeViewModel.GetCheckedPU6Ids();
            // Editing needs exactly one checked form. Any other count returns without a message.
            if (pu6Ids.Count != 1)
            {
                return;
            }

            var pu6 = new PU6ViewModel();
            // The form is read fresh from the database, not taken from the grid row.
            pu6.LoadFromDTO(new PU6DB().GetPU6Form(pu6Ids[0]));

            var manager = new FormationPU6FormManager(ChangeType.Edit, new EditPU6ViewModel(pu6));
            manager.FinishCreatingForm += manager_FinishCreatingForm;
            manager.Create();
        }

        /// <summary>
        /// Сохранённая мастером форма встаёт первой строкой со статусом своей проверки.
        /// </summary>
        private void manager_FinishCreatingForm(object sender, PU6ChangeEventArgs e)
        {
            // A null message list is treated as empty, so the new form gets a status. The status
            // applies to this form's id only.
            operativeViewModel.SetErrorMessages(e.ErrorMessages ?? new List<RuleMessage>(), new List<long> { e.PU6Id });
            // Set before UpdateData, which reloads the list that this value is meant to affect.
            operativeViewModel.LastModifiedPU6Id = e.PU6Id;
            UpdateData();
            // The row is selected after the reload, because the list indexes change when it is
            // rebuilt.
            SelectRow(e.PU6Id);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            List<long> pu6Ids = operativeViewModel.GetCheckedPU6Ids();
            if (pu6Ids.Count == 0)
            {
                return;
            }

            // Button2 (No) is the default, so pressing Enter cancels. The count is shown, as in
            // "(3)".
            if (MessageBox.Show(this, String.Format("Удалить выбранные формы ПУ-6 ({0})?", pu6Ids.Count), "Удаление",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // The finally block restores the cursor even if the removal throws. The warning is
            // shown only after that.
            Cursor = Cursors.WaitCursor;
            bool removed;
            try
            {
                removed = operativeViewModel.RemovePU6Forms(pu6Ids);
                operativeViewModel.IsCheckAll = false;
                // Rebuilt because the deleted forms may have counted in the quarter totals.
                BindLastQuarterInfoViewModel();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // Updates the detail panel for whatever row is current after the removal.
            ShowCurrentRow(false);

            if (!removed)
            {
                MessageBox.Show(this, "Не все выбранные формы ПУ-6 удалены.", "Удаление", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            // The ids are taken before the dialog, so the results go to the forms that were
            // checked when validation started.
            List<long> pu6Ids = operativeViewModel.GetCheckedPU6Ids();
            var viewModel = new ValidationViewModel(operativeViewModel.GetCheckedPU6DTOs());
            using (var form = new ValidationForm(viewModel))
            {
                form.ShowDialog(this);
            }

            // Прерванная проверка результатов не даёт.
            if (viewModel.ErrorMessages != null)
            {
                operativeViewModel.SetErrorMessages(viewModel.ErrorMessages, pu6Ids);
                // always=true reloads the current form even though its id is unchanged, so its
                // error text shows the new result.
                ShowCurrentRow(true);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // The wait cursor is reset in finally even if printing fails.
                Printer.Print(operativeViewModel.GetCheckedPU6DTOs());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnUnload_Click(object sender, EventArgs e)
        {
            // Unloading is checked again here, in addition to the button's bound Enabled state.
            if (operativeViewModel.IsUnloadEnabled())
            {
                using (var form = new FormationPackForm(operativeViewModel))
                {
                    form.ShowDialog(this);
                }
                // The data is reloaded whatever the dialog returned.
                UpdateData();
            }
        }
        #endregion

        #region Меню
        private void mnImportDataPackage_Click(object sender, EventArgs e)
        {
            // The data is reloaded only when the import reports success.
            if (DataImport.ImportDataPackage(this))
            {
                UpdateData();
            }
        }

        private void mnImportReportFile_Click(object sender, EventArgs e)
        {
            if (DataImport.ImportReportFile(this))
            {
                UpdateData();
            }
        }

        private void mnDictionary_Click(object sender, EventArgs e)
        {
            // One handler serves several menu items: the clicked item's Name is passed to
            // fDictionary, and its Text becomes the window title.
            var item = (ToolStripMenuItem)sender;
            // The connection string is read from the application configuration on each click.
            string connectionString = ConfigurationManager.ConnectionStrings["DatabaseConnectionString"].ConnectionString;
            using (var dictionary = new fDictionary(item.Name, connectionString) { Text = item.Text })
            {
                dictionary.ShowDialog(this);
            }
        }

        private void mnPersons_Click(object sender, EventArgs e)
        {
            using (var form = new PersonsForm())
            {
                form.ShowDialog(this);
            }
            // The data is reloaded after the dialog closes, because forms show data that may come
            // from persons.
            UpdateData();
        }

        private void mnSettings_Click(object sender, EventArgs e)
        {
            using (var form = new SettingsForm())
            {
                // Nothing is reloaded after the settings dialog.
                form.ShowDialog(this);
            }
        }
        #endregion

        /// <summary>
        /// Перечитывает из базы годы отчётов, формы ПУ-6 и сведения за квартал.
        /// </summary>
        private void UpdateData()
        {
            // The years are refreshed first, before the filter content and the form list are
            // rebuilt.
            PU6ViewModel.SetYears(new VELLABEXRowDB().GetActualYears());
            operativeViewModel.IsCheckAll = false;
            operativeViewModel.UpdateContentFilters();
            operativeViewModel.Update();
            // The quarter totals are rebuilt from scratch, because the stored forms may have
            // changed.
            BindLastQuarterInfoViewModel();
            // If the current row still has the same id, its form is not reloaded. SelectRow resets
            // shownPU6Id where a reload is needed.
            ShowCurrentRow(false);
        }
    }
}
