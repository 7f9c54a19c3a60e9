/*
 * Edits one person record through a PersonViewModel. The constructor binds the four text boxes to
 * the model's name and number properties, and binds the Save button's Enabled to SaveEnabled. The
 * form starts listening to PropertyChanged only in OnShown. After that, each change re-reads the
 * bindings through MVVMHelper and refreshes the error icons from the model's per-field error
 * strings. Save writes PersonInRightAlphabet through PersonDB and closes with OK only on success;
 * a false result or a duplicate insurance number keeps the dialog open with a message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Добавление или изменение одного ЗЛ журнала; сохраняются реквизиты, приведенные моделью к нужному алфавиту
    /// </summary>
    internal partial class PersonEditForm : Form
    {
        private readonly PersonViewModel viewModel;

        public PersonEditForm(PersonViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;
            // The title depends on whether the converted person IsNew, so the same form serves
            // both adding and editing.
            Text = viewModel.PersonInRightAlphabet.IsNew() ? "Новое ЗЛ" : "Изменение ЗЛ";

            // OnPropertyChanged pushes every keystroke into the model, so SaveEnabled and the
            // error icons follow typing instead of waiting for focus loss.
            tbEnsuranceNumber.DataBindings.Add("Text", viewModel, "EnsuranceNum", true, DataSourceUpdateMode.OnPropertyChanged);
            tbLastName.DataBindings.Add("Text", viewModel, "LastName", true, DataSourceUpdateMode.OnPropertyChanged);
            tbFirstName.DataBindings.Add("Text", viewModel, "FirstName", true, DataSourceUpdateMode.OnPropertyChanged);
            tbMiddleName.DataBindings.Add("Text", viewModel, "MiddleName", true, DataSourceUpdateMode.OnPropertyChanged);
            // With Never the button only reads SaveEnabled and writes nothing back to the model.
            btnSave.DataBindings.Add("Enabled", viewModel, "SaveEnabled", true, DataSourceUpdateMode.Never);
        }

        /// <summary>
        /// Mono's bindings write the empty fields back to the model when the form is shown; the errors this
        /// brings are not shown until the user edits a field.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            viewModel.PropertyChanged += viewModel_PropertyChanged;
        }

        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(this, viewModel, e.PropertyName);
            // A null indexer result means the field has no error; it becomes an empty string,
            // which makes SetError clear that icon.
            errorProvider.SetError(tbEnsuranceNumber, viewModel["EnsuranceNum"] ?? string.Empty);
            errorProvider.SetError(tbLastName, viewModel["LastName"] ?? string.Empty);
            errorProvider.SetError(tbFirstName, viewModel["FirstName"] ?? string.Empty);
            errorProvider.SetError(tbMiddleName, viewModel["MiddleName"] ?? string.Empty);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A new PersonDB is created for each save; on false the dialog stays open with the
                // entered data intact.
                if (!new PersonDB().SavePerson(viewModel.PersonInRightAlphabet))
                {
                    MessageBox.Show(this, "Не удалось сохранить ЗЛ.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (DuplicatedEnsuranceNumException ex)
            {
                // The exception carries the record that already holds the number, so the message
                // can name whose number it is.
                PersonDTO existing = ex.ExistingPerson;
                MessageBox.Show(this, string.Format("В журнале уже есть ЗЛ со страховым номером {0}: {1} {2} {3}.",
                                                    existing.EnsuranceNumber, existing.LastName, existing.FirstName, existing.MiddleName),
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting DialogResult closes the modal dialog, and the caller reloads its list only
            // when it sees OK.
            DialogResult = DialogResult.OK;
        }
    }
}
