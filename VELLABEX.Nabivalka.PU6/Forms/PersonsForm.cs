/*
 * Shows the person journal in a read-only grid backed by a SortableBindingList that is rebuilt
 * from PersonDB after every change. Add, edit, delete, clear and file load all end in LoadPersons.
 * LoadPersons replaces the list, reselects a row by insurance number, and refreshes the count
 * label and button states. Adding and editing go through the modal PersonEditForm. Clearing,
 * unloading to a text file and loading from one go through PersonManual, and printing hands a copy
 * of the current list to Printer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Журнал застрахованных лиц (ЗЛ): добавление, изменение, удаление, выгрузка в файл, загрузка из файла и печать
    /// </summary>
    public partial class PersonsForm : Form
    {
        /// <summary>
        /// The save and open dialogs share this filter: text files first, then all files.
        /// </summary>
        private const string FileFilter = "Текстовые файлы (*.txt)|*.txt|Все файлы (*.*)|*.*";

        private readonly PersonDB personDB = new PersonDB();
        private readonly PersonManual personManual = new PersonManual();
        /// <summary>
        /// The list is replaced rather than updated on each reload; the constructor's first
        /// LoadPersons call assigns it.
        /// </summary>
        private SortableBindingList<PersonDTO> persons;

        public PersonsForm()
        {
            InitializeComponent();
            LoadPersons(null);
        }

        /// <summary>
        /// Перечитать журнал из БД и выделить ЗЛ с данным страховым номером
        /// </summary>
        private void LoadPersons(string selectedEnsuranceNumber)
        {
            // Building a fresh list each time drops rows of deleted records and picks up new ones
            // without tracking individual changes.
            persons = new SortableBindingList<PersonDTO>();
            foreach (PersonDTO person in personDB.GetPersons())
                persons.Add(person);
            dgvPersons.DataSource = persons;

            // Rows are matched by insurance number, so after an add or edit the saved person
            // becomes current. Callers pass null after deletes and loads, where no particular row
            // is wanted.
            foreach (DataGridViewRow row in dgvPersons.Rows)
            {
                if (((PersonDTO)row.DataBoundItem).EnsuranceNumber == selectedEnsuranceNumber)
                {
                    dgvPersons.CurrentCell = row.Cells[0];
                    break;
                }
            }

            lblCount.Text = string.Format("Всего ЗЛ: {0}", persons.Count);
            UpdateButtons();
        }

        private PersonDTO GetSelectedPerson()
        {
            return dgvPersons.CurrentRow != null ? (PersonDTO)dgvPersons.CurrentRow.DataBoundItem : null;
        }

        private void UpdateButtons()
        {
            btnEdit.Enabled = btnDelete.Enabled = GetSelectedPerson() != null;
            // Edit and Delete need a current row, while Clear, Unload and Print need at least one
            // record.
            btnClear.Enabled = btnUnload.Enabled = btnPrint.Enabled = persons.Count > 0;
        }

        private void dgvPersons_SelectionChanged(object sender, EventArgs e)
        {
            // UpdateButtons reads persons.Count, so SelectionChanged events raised before any list
            // is assigned are ignored.
            if (persons != null)
                UpdateButtons();
        }

        private void dgvPersons_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so double-clicking a column header does not open the
            // editor.
            if (e.RowIndex >= 0)
                EditPerson(new PersonViewModel(GetSelectedPerson()));
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            EditPerson(new PersonViewModel());
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditPerson(new PersonViewModel(GetSelectedPerson()));
        }

        private void EditPerson(PersonViewModel viewModel)
        {
            using (var form = new PersonEditForm(viewModel))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    LoadPersons(viewModel.PersonInRightAlphabet.EnsuranceNumber);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // There is no null check here because UpdateButtons enables Delete only while a row is
            // current.
            PersonDTO person = GetSelectedPerson();
            if (MessageBox.Show(this, string.Format("Удалить ЗЛ {0} {1} {2} {3}?", person.EnsuranceNumber, person.LastName, person.FirstName, person.MiddleName),
                                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            personDB.DeletePerson(person);
            LoadPersons(null);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, string.Format("Удалить из журнала всех ЗЛ ({0})?", persons.Count),
                                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            personManual.ClearPersons();
            LoadPersons(null);
        }

        private void btnUnload_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = FileFilter, FileName = "persons.txt" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                int countUnloadedPersons;
                // The result and the count come back separately; the count is shown only on
                // success.
                if (personManual.UnloadPersonToFile(dialog.FileName, out countUnloadedPersons))
                    MessageBox.Show(this, string.Format("Выгружено ЗЛ: {0}", countUnloadedPersons), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(this, "Ошибка при выгрузке ЗЛ в файл.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                int countPersonsInFile;
                int countLoadedPersons;
                List<PersonDTO> incorrectPersons;
                bool isLoaded = personManual.LoadPersonFromFile(dialog.FileName, out countPersonsInFile, out countLoadedPersons, out incorrectPersons);
                // The grid is reloaded whatever the outcome, so it shows what is in the database
                // even when the load reports failure.
                LoadPersons(null);

                if (!isLoaded)
                {
                    MessageBox.Show(this, "Ошибка при загрузке ЗЛ из файла.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var message = new StringBuilder();
                message.AppendFormat("Строк в файле: {0}", countPersonsInFile).AppendLine();
                message.AppendFormat("Загружено ЗЛ: {0}", countLoadedPersons).AppendLine();
                // Rows rejected for a wrong insurance number are listed one per line, and if any
                // exist the icon becomes a warning.
                if (incorrectPersons.Count > 0)
                {
                    message.AppendLine().AppendLine("Не загружены ЗЛ с неверным страховым номером:");
                    foreach (PersonDTO person in incorrectPersons)
                        message.AppendFormat("{0} {1} {2} {3}", person.EnsuranceNumber, person.LastName, person.FirstName, person.MiddleName).AppendLine();
                }
                MessageBox.Show(this, message.ToString(), Text, MessageBoxButtons.OK,
                                incorrectPersons.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // A copy of the list is passed, so the printer never iterates the grid's bound
                // list.
                Printer.Print(new List<PersonDTO>(persons));
            }
            catch (Exception ex)
            {
                // Any failure is logged with its exception and shown as a single message, and the
                // form stays open.
                Program.Log.Error("Ошибка при печати журнала ЗЛ!", ex);
                MessageBox.Show(this, "Не удалось сформировать или открыть печатную форму журнала ЗЛ.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
