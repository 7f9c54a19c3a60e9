using System;
using System.Collections.Generic;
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

            tbChiefFIO.DataBindings.Add("Text", viewModel, "ChiefFIO", true, DataSourceUpdateMode.OnPropertyChanged);
            tbPhone.DataBindings.Add("Text", viewModel, "Phone", true, DataSourceUpdateMode.OnPropertyChanged);
            btnSave.DataBindings.Add("Enabled", viewModel, "SaveEnabled", true, DataSourceUpdateMode.Never);

            BindComboBox(cbYear, viewModel.YearDataSource, item => item.Year == viewModel.Year, item => viewModel.Year = item.Year);
            BindComboBox(cbQuarter, viewModel.QuarterDataSource, item => item.Quarter == viewModel.Quarter, item => viewModel.Quarter = item.Quarter);
            BindComboBox(cbPU6Type, viewModel.PU6TypeDataSource, item => item.PU6Type == viewModel.PU6Type, item => viewModel.PU6Type = item.PU6Type);

            viewModel.PropertyChanged += viewModel_PropertyChanged;
            UpdateErrors();
        }

        /// <summary>
        /// Списки модели не меняются, пока открыта форма: они заполняются один раз, а выбор записывается в модель.
        /// </summary>
        private static void BindComboBox<T>(ComboBox comboBox, IList<T> items, Func<T, bool> isSelected, Action<T> select)
        {
            foreach (T item in items)
            {
                comboBox.Items.Add(item);
                if (isSelected(item))
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
            comboBox.SelectedIndexChanged += (sender, e) =>
            {
                if (comboBox.SelectedIndex >= 0)
                    select(items[comboBox.SelectedIndex]);
            };
        }

        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(this, viewModel, e.PropertyName);
            UpdateErrors();
        }

        private void UpdateErrors()
        {
            errorProvider.SetError(tbChiefFIO, viewModel["ChiefFIO"] ?? string.Empty);
            errorProvider.SetError(tbPhone, viewModel["Phone"] ?? string.Empty);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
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
