/*
 * Edits the settings through a SettingsViewModel. The constructor binds the two text boxes and the
 * three combo boxes to it, and binds the save button's Enabled to SaveEnabled. Each
 * PropertyChanged re-reads the bindings for the named property and refreshes the error icons from
 * the view model's indexer. Saving sets DialogResult to OK only when Save returns true; otherwise
 * an error box is shown and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Настройки: руководитель, телефон и значения по умолчанию для новой формы
    /// </summary>
    public partial class SettingsForm : Form
    {
        private readonly SettingsViewModel viewModel;

        public SettingsForm()
        {
            InitializeComponent();

            viewModel = new SettingsViewModel();

            // OnPropertyChanged pushes every change of Text into the view model at once, not only
            // when focus leaves the box.
            tbChiefFIO.DataBindings.Add("Text", viewModel, "ChiefFIO", true, DataSourceUpdateMode.OnPropertyChanged);
            tbPhone.DataBindings.Add("Text", viewModel, "Phone", true, DataSourceUpdateMode.OnPropertyChanged);
            // With Never, the button only reads SaveEnabled and never writes Enabled back.
            btnSave.DataBindings.Add("Enabled", viewModel, "SaveEnabled", true, DataSourceUpdateMode.Never);

            ComboBoxBinding.Bind(cbYear, viewModel.YearDataSource, "Year", viewModel, "Year");
            ComboBoxBinding.Bind(cbQuarter, viewModel.QuarterDataSource, "Quarter", viewModel, "Quarter");
            ComboBoxBinding.Bind(cbPU6Type, viewModel.PU6TypeDataSource, "PU6Type", viewModel, "PU6Type");

            // The subscription comes after all bindings, and the UpdateErrors call below shows
            // icons for the starting values before any edit.
            viewModel.PropertyChanged += viewModel_PropertyChanged;
            UpdateErrors();
        }

        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(this, viewModel, e.PropertyName);
            UpdateErrors();
        }

        private void UpdateErrors()
        {
            // A null from the indexer becomes the empty string, which clears the icon on that box.
            errorProvider.SetError(tbChiefFIO, viewModel["ChiefFIO"] ?? string.Empty);
            errorProvider.SetError(tbPhone, viewModel["Phone"] ?? string.Empty);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // On failure DialogResult stays unset, so the dialog remains open for another try.
            if (viewModel.Save())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Не удалось сохранить настройки.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
