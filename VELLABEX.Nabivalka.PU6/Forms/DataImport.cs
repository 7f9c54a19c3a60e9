/*
 * Imports used by the main window; each returns true when data was loaded and false when the user
 * cancels or the load fails. A data package is a zip that is extracted to a temporary folder and
 * written into the SQLite database after the shared connection is closed. A report file is another
 * database of this program whose reports are copied in by ReportsCopier. The count is then shown,
 * and printing is offered for each report in the local database. GetPrintableRows turns a report's
 * stored rows into text rows for the Printer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;
using VELLABEX.Nabivalka.PU6.Printing;
using VELLABEX.Nabivalka.PU6.Utils;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Загрузка пакета данных и файла перечня из главного окна
    /// </summary>
    public static class DataImport
    {
        /// <summary>
        /// Пакет данных (zip с файлами .bin) заменяет плательщика, перечни, пачки, формы и журнал ЗЛ.
        /// </summary>
        public static bool ImportDataPackage(IWin32Window owner)
        {
            string fileName;
            // The dialog is disposed before the long work starts; only the chosen path is kept.
            using (var dialog = new OpenFileDialog { Title = "Загрузка пакета данных", Filter = "Пакет данных (*.zip)|*.zip" })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = dialog.FileName;
            }

            // Any answer but Yes returns false before any data is touched.
            if (MessageBox.Show(owner, "Все формы, пачки, перечни и журнал застрахованных лиц будут заменены данными пакета. Продолжить?",
                    "Загрузка пакета данных", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            try
            {
                // Загрузка пишет в pu6.sqlite3 своим соединением
                BaseDB.CloseConnection();
                // Order matters: the shared connection is closed first, then the zip is extracted,
                // then its files are written into the database.
                ZipBuddy.ExtractZipToTempFolder(fileName);
                new SqLiteDataWriter().WriteDataToSqlite();
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is logged, shown to the user and reported as
                // false.
                Program.Log.Error(ex.Message, ex);
                MessageBox.Show(owner, ex.Message, "Загрузка пакета данных", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            MessageBox.Show(owner, "Данные загружены.", "Загрузка пакета данных", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// Файл перечня - база этой программы с принятыми перечнями и справочниками того же плательщика.
        /// </summary>
        public static bool ImportReportFile(IWin32Window owner)
        {
            string fileName;
            using (var dialog = new OpenFileDialog { Title = "Загрузка перечня", Filter = "Файл перечня (*.sqlite3)|*.sqlite3|Все файлы (*.*)|*.*" })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = dialog.FileName;
            }

            int countReportsInSource, countLoadedReports;
            try
            {
                // The using block disposes the copier even when CopyReports throws.
                using (var copier = new ReportsCopier(fileName))
                {
                    copier.CopyReports(out countReportsInSource, out countLoadedReports);
                }
            }
            catch (DifferentPayersException)
            {
                MessageBox.Show(owner, "Файл перечня относится к другому плательщику. Перечень не загружен.",
                    "Загрузка перечня", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch (Exception ex)
            {
                Program.Log.Error(ex.Message, ex);
                MessageBox.Show(owner, ex.Message, "Загрузка перечня", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // For example, 3 reports loaded out of 5 found in the file gives "Загружено перечней:
            // 3 из 5.".
            MessageBox.Show(owner, string.Format("Загружено перечней: {0} из {1}.", countLoadedReports, countReportsInSource),
                "Загрузка перечня", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Printing has its own try, so a print failure is shown but the import still returns
            // true.
            try
            {
                string payerName = new PayerDB().GetPayer().ShortName;
                // One question is asked for every report that GetReports returns.
                foreach (Report report in new ReportDB().GetReports())
                {
                    if (MessageBox.Show(owner, string.Format("Распечатать перечень № {0}?", report.ReportId),
                            "Загрузка перечня", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Printer.Print(GetPrintableRows(report.ReportId), report.ReportId, report.ImportDate, payerName);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.Error(ex.Message, ex);
                MessageBox.Show(owner, ex.Message, "Печать перечня", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// Строки перечня к печати в порядке номеров; даты и тариф - уже строками.
        /// </summary>
        public static List<PrintableReportRow> GetPrintableRows(int reportId)
        {
            var professionDB = new ProfessionDB();
            var result = new List<PrintableReportRow>();
            // Rows are printed in OrderNum order.
            foreach (VELLABEXRowDTO row in new VELLABEXRowDB().LoadReportRows(reportId).OrderBy(r => r.OrderNum))
            {
                string professionCode = string.Empty;
                string professionName = row.VELLABEXProfessionName;
                // With no profession code, both code and name come from the row as stored.
                if (!BaseDTO.IsNullValue(row.ProfessionCode))
                {
                    professionCode = row.ProfessionCode.ToString();
                    // For an OKRB profession the code stays alone, and the catalog name is used
                    // only when the row has no name.
                    if (row.IsOKRBProfession)
                    {
                        ProfessionDTO profession = professionDB.GetProfession(row.ProfessionCode, row.ProfessionSubCode, true);
                        if (string.IsNullOrEmpty(professionName) && profession != null)
                            professionName = profession.OKRBName;
                    }
                    else if (!BaseDTO.IsNullValue(row.ProfessionSubCode))
                    {
                        // Otherwise a sub code is joined with a dot: code 1234 and sub code 5
                        // print as "1234.5".
                        professionCode += "." + row.ProfessionSubCode;
                    }
                }

                // Null values become empty text. Two special marks are joined, so marks A and B
                // print as "A, B". A tariff of 2 prints with one decimal, as "2.0" with the
                // current culture's separator.
                result.Add(new PrintableReportRow
                {
                    RowId = row.ReportRowId,
                    Reason = row.Reason,
                    ProfessionCode = professionCode,
                    ProfessionName = professionName,
                    SubDivName = row.DepartmentName,
                    SpecialMark = BaseDTO.IsNullValue(row.SpecialMark2) ? row.SpecialMark : row.SpecialMark + ", " + row.SpecialMark2,
                    ActivityTypeCodeName = row.ActivityTypeCode,
                    Tariff = BaseDTO.IsNullValue(row.Tariff) ? string.Empty : row.Tariff.ToString("0.0"),
                    WorkplacesAmount = BaseDTO.IsNullValue(row.WorkplacesAmount) ? string.Empty : row.WorkplacesAmount.ToString(),
                    ActualDateFrom = ToDateString(row.ActualDateFrom),
                    ActualDateTo = ToDateString(row.ActualDateTo)
                });
            }
            return result;
        }

        private static string ToDateString(DateTime date)
        {
            // A null-valued date prints as empty text; any other date prints as two-digit day and
            // month and a four-digit year, separated by dots.
            return BaseDTO.IsNullValue(date) ? string.Empty : date.ToString("dd.MM.yyyy");
        }
    }
}
