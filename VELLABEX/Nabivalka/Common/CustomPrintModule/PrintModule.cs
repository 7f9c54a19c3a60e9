using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.Common.CustomPrintModule
{
    public class PrintModule
    {
        /// <summary>
        /// Связывает диалог печати и предпросмотр с одним документом. Диалогу печати отдаются
        /// настройки принтера документа, а не сам документ: под Mono подтверждённый диалог ставит
        /// документу свой PrintController, и предпросмотр после него остаётся пустым.
        /// </summary>
        public void InstallPrintProperties(PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrintDocument printDocument)
        {
            printPreviewDialog.Document = printDocument;
            printDialog.PrinterSettings = printDocument.PrinterSettings;
            printPreviewDialog.UseAntiAlias = true;
            printPreviewDialog.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Строит таблицу для печати справочника: столбцы printColumns в заданном порядке с
        /// заголовками и шириной из dgv, строки - видимые строки dgv (при onlySelectedRows - только
        /// выделенные) в порядке показа. Значения берутся в том виде, как они показаны в гриде.
        /// Признак, который справочник показывает картинкой, печатается словами "Да"/"Нет".
        /// </summary>
        public DataGridView GetDataGridViewForPrintingDictionary(DataGridView dgv, string dictionaryName,
                                                                 string[] printColumns, bool onlySelectedRows = false)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.DefaultCellStyle.Font = dgv.DefaultCellStyle.Font;

            foreach (string columnName in printColumns)
            {
                DataGridViewColumn source = dgv.Columns[columnName];
                grid.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = source.Name,
                    HeaderText = source.HeaderText,
                    Width = source.Width
                });
            }

            string flagColumn = GetImageFlagColumn(dictionaryName);
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (!row.Visible || row.IsNewRow || (onlySelectedRows && !row.Selected))
                    continue;
                object[] values = new object[printColumns.Length];
                for (int i = 0; i < printColumns.Length; i++)
                {
                    DataGridViewCell cell = row.Cells[printColumns[i]];
                    if (string.Equals(printColumns[i], flagColumn, StringComparison.OrdinalIgnoreCase))
                        values[i] = Convert.ToString(cell.Value) == "1" ? "Да" : "Нет";
                    else
                        values[i] = Convert.ToString(cell.FormattedValue);
                }
                grid.Rows.Add(values);
            }

            return grid;
        }

        /// <summary>
        /// Столбец, значение которого справочник показывает картинкой ("1" - да).
        /// </summary>
        static string GetImageFlagColumn(string dictionaryName)
        {
            switch (dictionaryName)
            {
                case "mnItmVellabexProf":
                    return "ACTIVITYTYPECODE_BYUSE";
                case "mnItmOkrb":
                    return "ISLEADER";
                default:
                    return null;
            }
        }
    }
}
