/*
 * Binds the first step of the PU6 wizard to an EditPU6ViewModel: combo boxes, text fields, a date
 * picker and a grid of activity periods. Bind must run before the step is used. It attaches the
 * base handlers, sets up each combo through BindComboBox and binds the grid straight to the
 * model's ActivityPeriods list. Each combo is filled by hand and kept in step with the model by a
 * per-property selection updater, which viewModel_PropertyChanged calls by property name. A shared
 * isUpdatingCombo flag keeps changes made by code from being written back to the model. List
 * changes and UpdateErrors refresh the grid's error texts, and OnFormClosed runs the collected
 * unbinders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Форма шага 1 - Общие сведения
    /// </summary>
    public partial class CommonInformationStepForm : FormationPU6StepForm
    {
        /// <summary>
        /// The same object as the base viewModel, cast once in Bind; a view model of another
        /// PU6ViewModel type makes that cast throw InvalidCastException.
        /// </summary>
        private EditPU6ViewModel editViewModel;

        /// <summary>
        /// Выпадающие списки заполняются из списков модели вручную, а выбор пользователя записывается в модель.
        /// Так очистка и перезаполнение списка моделью не сбрасывают ее выбор.
        /// </summary>
        private readonly Dictionary<string, Action> comboSelectionUpdaters = new Dictionary<string, Action>();
        /// <summary>
        /// Unsubscribe actions for handlers attached to model-owned objects, run and cleared in
        /// OnFormClosed.
        /// </summary>
        private readonly List<Action> unbinders = new List<Action>();
        /// <summary>
        /// One flag for all combos: while it is set, SelectedIndexChanged handlers ignore the
        /// change, so clearing, refilling or reselecting a list never writes into the model.
        /// </summary>
        private bool isUpdatingCombo;

        public CommonInformationStepForm()
        {
            InitializeComponent();
            // Both grid handlers are attached here once, before any data source is bound.
            dgvActivityPeriods.DataError += dgvActivityPeriods_DataError;
            dgvActivityPeriods.CellParsing += dgvActivityPeriods_CellParsing;
        }

        /// <summary>
        /// Привязка ViewModel к представлению
        /// </summary>
        /// <param name="viewModel">Модель представления формирования ПУ-6 </param>
        public override void Bind(PU6ViewModel viewModel)
        {
            base.Bind(viewModel);
            editViewModel = (EditPU6ViewModel)viewModel;

            // Each call names the model list, the value each item contributes, the model property
            // that holds the choice and the property that enables the combo.
            BindComboBox(cbYear, editViewModel.YearDataSource, item => item.Year, "Year", "YearAccess");
            BindComboBox(cbQuarter, editViewModel.QuarterDataSource, item => item.Quarter, "Quarter", "QuarterAccess");
            BindComboBox(cbPU6Type, editViewModel.PU6TypeDataSource, item => item.PU6Type, "PU6Type", "TypeFormAccess");
            BindComboBox(cbProfession, editViewModel.ProfessionCodeDataSource, item => item.Profession, "Profession", "ProfessionCodeAccess");
            BindComboBox(cbSpecialMark, editViewModel.SpecialMarkDataSource, item => item.SpecialMark, "SpecialMark", "SpecialMarkAccess");
            BindComboBox(cbActivityTypeCode, editViewModel.ActivityTypeCodeDataSource, item => item.ActivityTypeCode, "ActivityTypeCode", "ActivityTypeCodeAccess");
            BindComboBox(cbTariff, editViewModel.TariffDataSource, item => item.Tariff, "Tariff", "TariffAccess");

            dtpFillDate.DataBindings.Add("Value", viewModel, "FillDate", true, DataSourceUpdateMode.OnPropertyChanged);
            dtpFillDate.DataBindings.Add("Enabled", viewModel, "FillDateAccess", true, DataSourceUpdateMode.Never);
            // Phone passes no access property, so that text box is never disabled by binding.
            BindTextBox(tbPhone, "Phone", null);
            BindTextBox(tbEnsuranceNumber, "EnsuranceNumber", "EnsuranceNumberAccess");
            BindTextBox(tbLastName, "LastName", "LastNameAccess");
            BindTextBox(tbFirstName, "FirstName", "FirstNameAccess");
            BindTextBox(tbMiddleName, "MiddleName", "MiddleNameAccess");
            // Update mode Never makes these sums display-only: text in the boxes is never written
            // to the model.
            tbExtra21Sum.DataBindings.Add("Text", viewModel, "Extra21Sum", true, DataSourceUpdateMode.Never);
            tbExtra22Sum.DataBindings.Add("Text", viewModel, "Extra22Sum", true, DataSourceUpdateMode.Never);

            // The grid's combo column takes its choices from ChoosedActivityTypeCodes.
            activityTypeCodeColumn.DataSource = editViewModel.ChoosedActivityTypeCodes;
            dgvActivityPeriods.DataSource = editViewModel.ActivityPeriods;
            editViewModel.ActivityPeriods.ListChanged += ActivityPeriods_ListChanged;
            // The lambda captures editViewModel and the handler, so the same delegate is removed
            // on close.
            unbinders.Add(() => editViewModel.ActivityPeriods.ListChanged -= ActivityPeriods_ListChanged);

            viewModel.PropertyChanged += viewModel_PropertyChanged;
            unbinders.Add(() => viewModel.PropertyChanged -= viewModel_PropertyChanged);

            // PropertyChanged reports only later changes, so the initial access and hints are
            // applied here.
            UpdatePeriodsAccess();
            UpdateToolTips();
        }

        private void BindTextBox(TextBox textBox, string propertyName, string accessPropertyName)
        {
            textBox.DataBindings.Add("Text", viewModel, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            if (accessPropertyName != null)
                textBox.DataBindings.Add("Enabled", viewModel, accessPropertyName, true, DataSourceUpdateMode.Never);
        }

        private void BindComboBox<T>(ComboBox comboBox, BindingList<T> dataSource, Func<T, object> itemValue, string propertyName, string accessPropertyName)
        {
            // propertyName must name a public property on the view model's runtime type; otherwise
            // GetProperty returns null and the first updateSelection call fails.
            var property = viewModel.GetType().GetProperty(propertyName);

            Action updateSelection = () =>
            {
                // Finds the first item whose value Equals the model value. For items with values
                // A, B, C and a model value of B the index is 1. A value missing from the list
                // gives -1, which clears the selection.
                object value = property.GetValue(viewModel, null);
                int index = -1;
                for (int i = 0; i < dataSource.Count && index < 0; i++)
                {
                    if (Equals(itemValue(dataSource[i]), value))
                        index = i;
                }
                isUpdatingCombo = true;
                try
                {
                    comboBox.SelectedIndex = index;
                }
                finally
                {
                    isUpdatingCombo = false;
                }
                // Hints follow the combo's index, so they are refreshed after every reselection.
                UpdateToolTips();
            };

            Action fillItems = () =>
            {
                // Clearing the items can change SelectedIndex, so the flag keeps those transient
                // changes out of the model.
                isUpdatingCombo = true;
                try
                {
                    comboBox.BeginUpdate();
                    comboBox.Items.Clear();
                    foreach (T item in dataSource)
                        comboBox.Items.Add(item);
                    comboBox.EndUpdate();
                }
                finally
                {
                    isUpdatingCombo = false;
                }
                // The model's value is selected again after the refill, so a list rebuilt by the
                // model keeps the stored choice.
                updateSelection();
            };

            ListChangedEventHandler listChanged = (sender, e) => fillItems();
            dataSource.ListChanged += listChanged;
            // The handler lives on the model's list, which outlives this form, so it is registered
            // for removal.
            unbinders.Add(() => dataSource.ListChanged -= listChanged);

            comboBox.SelectedIndexChanged += (sender, e) =>
            {
                // An empty selection is never written, so the model keeps its value when the combo
                // shows nothing.
                if (isUpdatingCombo || comboBox.SelectedIndex < 0)
                    return;
                // The combo index is used as the dataSource index; this holds because fillItems
                // adds the items in the list's own order.
                property.SetValue(viewModel, itemValue(dataSource[comboBox.SelectedIndex]), null);
                // The model may refuse or change the choice, so the combo shows what it kept.
                updateSelection();
            };

            // Unlike BindTextBox, the access property is always bound, so every combo needs one.
            comboBox.DataBindings.Add("Enabled", viewModel, accessPropertyName, true, DataSourceUpdateMode.Never);
            // One updater per property name; binding the same property twice keeps only the last
            // combo in step.
            comboSelectionUpdaters[propertyName] = updateSelection;
            fillItems();
        }

        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Action updateSelection;
            // Only combos whose model property changed are reselected; other names fall through to
            // the access switch.
            if (comboSelectionUpdaters.TryGetValue(e.PropertyName, out updateSelection))
                updateSelection();

            switch (e.PropertyName)
            {
                case "ActivityPeriodAccess":
                case "Extra21Access":
                case "Extra22Access":
                    UpdatePeriodsAccess();
                    break;
            }
        }

        private void UpdatePeriodsAccess()
        {
            bool access = editViewModel.ActivityPeriodAccess;
            btnAddPeriod.Enabled = access;
            btnRemovePeriod.Enabled = access;
            dgvActivityPeriods.ReadOnly = !access;
            // The column flags are set again each time access is granted. The profession and
            // special mark columns stay read-only, and the extra columns follow Extra21Access and
            // Extra22Access.
            if (access)
            {
                extra1Column.ReadOnly = !editViewModel.Extra21Access;
                extra2Column.ReadOnly = !editViewModel.Extra22Access;
                professionCodeColumn.ReadOnly = professionNameColumn.ReadOnly = true;
                specialMark1Column.ReadOnly = specialMark2Column.ReadOnly = true;
            }
        }

        /// <summary>
        /// Подсказка у списка - полный текст выбранной профессии или расшифровка особой отметки
        /// </summary>
        private void UpdateToolTips()
        {
            toolTip.SetToolTip(cbProfession, GetHint(editViewModel.HintProfessions, cbProfession.SelectedIndex));
            toolTip.SetToolTip(cbSpecialMark, GetHint(editViewModel.HintSpecialMarkCodes, cbSpecialMark.SelectedIndex));
        }

        private static string GetHint(List<string> hints, int index)
        {
            // Hints are matched to items by position, so hint i belongs to item i; no selection
            // (-1) or an index past the hints gives an empty hint.
            return index >= 0 && index < hints.Count ? hints[index] : string.Empty;
        }

        private void btnAddPeriod_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited before the model adds a row.
            dgvActivityPeriods.EndEdit();
            editViewModel.AddActivityPeriod();
            if (dgvActivityPeriods.Rows.Count > 0)
            {
                // Focus goes to the date-from cell of the last grid row, where the code expects
                // the new period.
                dgvActivityPeriods.CurrentCell = dgvActivityPeriods.Rows[dgvActivityPeriods.Rows.Count - 1].Cells[dateFromColumn.Index];
                dgvActivityPeriods.Focus();
            }
        }

        private void btnRemovePeriod_Click(object sender, EventArgs e)
        {
            if (dgvActivityPeriods.CurrentRow == null)
                return;
            // Drops a pending edit so it is not committed into a row that is being removed.
            dgvActivityPeriods.CancelEdit();
            // The grid is bound straight to ActivityPeriods, so the grid row index is used as the
            // list index.
            editViewModel.ActivityPeriods.RemoveAt(dgvActivityPeriods.CurrentRow.Index);
        }

        private void ActivityPeriods_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The model has checked the periods before this handler runs, so the grid shows fresh errors.
            UpdatePeriodErrors();
        }

        private void dgvActivityPeriods_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // An emptied cell clears the date or indicator.
            if (e.Value is string && string.IsNullOrEmpty(((string)e.Value).Trim()) && e.DesiredType != typeof(string))
            {
                e.Value = null;
                e.ParsingApplied = true;
            }
        }

        private void dgvActivityPeriods_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value that cannot be read (for example a date such as 31.02.2025) is rejected, and the cell keeps editing.
            e.ThrowException = false;
            e.Cancel = true;
            // The cell keeps this text until UpdatePeriodErrors next rewrites the cell errors from
            // the model.
            dgvActivityPeriods.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "Неверное значение.";
        }

        private void UpdatePeriodErrors()
        {
            foreach (DataGridViewRow row in dgvActivityPeriods.Rows)
            {
                // Rows without an IDataErrorInfo item, such as a row not yet bound to an item, are
                // skipped.
                var errorInfo = row.DataBoundItem as IDataErrorInfo;
                if (errorInfo == null)
                    continue;
                // A null error becomes an empty string, which clears the mark on the row or cell.
                row.ErrorText = errorInfo.Error ?? string.Empty;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // The column's DataPropertyName is the key asked of the model for that cell's
                    // error.
                    string propertyName = dgvActivityPeriods.Columns[cell.ColumnIndex].DataPropertyName;
                    cell.ErrorText = errorInfo[propertyName] ?? string.Empty;
                }
            }
        }

        public override void UpdateErrors()
        {
            base.UpdateErrors();
            // The base marks bound fields in the main panel; grid rows and cells carry their
            // errors themselves.
            UpdatePeriodErrors();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The view model outlives this step, so the step stops following it.
            foreach (Action unbind in unbinders)
                unbind();
            // Cleared after running so a second close does not unsubscribe again; the base then
            // removes bindings and detaches grid data.
            unbinders.Clear();
            base.OnFormClosed(e);
        }
    }
}
