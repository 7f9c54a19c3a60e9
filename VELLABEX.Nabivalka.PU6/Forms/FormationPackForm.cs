/*
 * Takes the PU-6 forms checked in the operative view model, builds a preview split into packs and
 * shows it in the grid, where only the pack number column can be edited. Unloading commits the
 * edits, turns the preview into pack DTOs, asks for a folder, saves the packs to the database and
 * then writes them to that folder. Once the save succeeds, unloadedPacks is set and the window
 * switches to printing and checking. In that stage, each grid row index is used as an index into
 * unloadedPacks, and UpdateButtons enables the buttons that fit the current stage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Формирование пачек из выбранных форм ПУ-6: просмотр разбиения, перенумерация, выгрузка,
    /// затем печать и проверка выгруженных пачек.
    /// </summary>
    public partial class FormationPackForm : Form
    {
        private readonly FormationPack formationPack = new FormationPack();
        private readonly PackDB packDB = new PackDB();

        /// <summary>
        /// Пачки предварительного разбиения.
        /// </summary>
        private readonly List<DgvFormationPackViewModel> packs;

        /// <summary>
        /// Выгруженные пачки в порядке строк таблицы; null до выгрузки.
        /// </summary>
        private List<PackDTO> unloadedPacks;

        public FormationPackForm(OperativeViewModel operativeViewModel)
        {
            InitializeComponent();

            List<PU6DTO> pu6Forms = operativeViewModel.GetCheckedPU6DTOs();
            // The starting number passed in is one past the highest stored pack number: a stored
            // maximum of 57 gives 58.
            packs = formationPack.GetPreviewSplitOnPacks(packDB.GetMaxPackNum() + 1, pu6Forms);

            // Only the designer columns, bound through DataPropertyName, are shown. Without this
            // line the grid would also add a column for every other public property.
            dgvPacks.AutoGenerateColumns = false;
            dgvPacks.DataSource = packs;
            lblInfo.Text = String.Format("Форм ПУ-6: {0}, пачек: {1}. Номер пачки можно изменить.", pu6Forms.Count, packs.Count);
            UpdateButtons();
        }

        private void dgvPacks_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only pack number cells that are actually being edited are checked. Moving across
            // cells without typing raises this event too and must pass.
            if (e.ColumnIndex != colNumberPack.Index || !dgvPacks.IsCurrentCellInEditMode)
            {
                return;
            }

            DgvFormationPackViewModel pack = packs[e.RowIndex];
            int newPackNum;
            // Input such as "abc", "0" or "-3" cancels validation, which keeps the user in the
            // cell until the value is fixed or the edit is cancelled.
            if (!Int32.TryParse(Convert.ToString(e.FormattedValue), out newPackNum) || newPackNum <= 0)
            {
                MessageBox.Show(this, "Номер пачки должен быть целым положительным числом.", "Номер пачки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            // Keeping the same number skips the duplicate check. A pack with no number is passed
            // to the check as 0.
            if (pack.NumberPack != newPackNum && !formationPack.IsRenumberPackNum(pack.NumberPack ?? 0, newPackNum, packs))
            {
                MessageBox.Show(this, String.Format("Пачка с номером {0} уже есть среди формируемых или выгруженных пачек.", newPackNum), "Номер пачки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void dgvPacks_CurrentCellChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void btnUnload_Click(object sender, EventArgs e)
        {
            // EndEdit fails when the cell validation above cancels, so unloading never starts
            // while an invalid number is still being edited.
            if (!dgvPacks.EndEdit())
            {
                return;
            }

            List<PackDTO> packsDTO;
            try
            {
                // If building the DTOs throws, the message is shown and nothing is saved or
                // written.
                packsDTO = formationPack.FormatePack(packs);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string unloadDirectoryName;
            using (var folderBrowserDialog = new FolderBrowserDialog
            {
                ShowNewFolderButton = false,
                Description = "Выберите папку для выгрузки пачек",
                SelectedPath = PU6PackUnloader.GetLastDirectory().FullName
            })
            {
                if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                unloadDirectoryName = folderBrowserDialog.SelectedPath;
            }

            // When IsUnload returns false, the process stops before anything reaches the database.
            if (!PU6PackUnloader.IsUnload(packsDTO, unloadDirectoryName))
            {
                return;
            }

            try
            {
                // The save runs before the files are written. If it fails, no files are produced
                // and the window stays in the editing stage.
                packDB.SavePacks(packsDTO);
            }
            catch (Exception ex)
            {
                Program.Log.Error("Ошибка при сохранении пачек", ex);
                MessageBox.Show(this, "Пачки не сохранены: " + ex.Message, "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // С этого момента формы в пачках, поэтому окно переходит к печати и проверке.
            unloadedPacks = packsDTO;
            // The numbers are now stored, so editing them here would no longer match the saved
            // packs.
            colNumberPack.ReadOnly = true;
            lblInfo.Text = "Пачки сформированы. Выберите пачку для печати или проверки.";
            UpdateButtons();

            try
            {
                // If writing the files fails, the packs stay saved and the window stays in the
                // print stage. The message tells the user so.
                PU6PackUnloader.UnloadPacks(packsDTO, unloadDirectoryName);
            }
            catch (Exception ex)
            {
                Program.Log.Error("Ошибка при выгрузке пачек", ex);
                MessageBox.Show(this, "Пачки сохранены, но не выгружены в каталог " + unloadDirectoryName + ": " + ex.Message, "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PackDTO pack = GetCurrentPack();
            if (pack != null)
            {
                Printer.Print(pack);
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            PackDTO pack = GetCurrentPack();
            if (pack != null)
            {
                using (var form = new ValidationForm(new ValidationViewModel(pack)))
                {
                    form.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Returns null before unloading or when the grid has no current row. This is the same
        /// condition that disables the two buttons.
        /// </summary>
        private PackDTO GetCurrentPack()
        {
            if (unloadedPacks == null || dgvPacks.CurrentRow == null)
            {
                return null;
            }
            return unloadedPacks[dgvPacks.CurrentRow.Index];
        }

        private void UpdateButtons()
        {
            // Unloading is allowed only once, and only when there is at least one pack. Print and
            // validation need unloaded packs and a current row.
            btnUnload.Enabled = unloadedPacks == null && packs.Count > 0;
            btnPrint.Enabled = btnValidate.Enabled = unloadedPacks != null && dgvPacks.CurrentRow != null;
        }
    }
}
