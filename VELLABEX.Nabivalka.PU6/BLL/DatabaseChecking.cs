using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using log4net;
using VELLABEX.Nabivalka.Common.VELLABEXDictionary;

namespace VELLABEX.Nabivalka.PU6.BLL
{
    /// <summary>
    /// Upgrades the local database after an update: swaps the installed schema file in, copies data
    /// from the previous file, then deletes or restores it depending on the outcome.
    /// </summary>
    public class DatabaseChecking
    {
        /// <summary>
        /// Файл, находящийся в папке Client, если есть обновление.
        /// </summary>
        private static string databaseInstallName = "pu6_install.sqlite3";
        /// <summary>
        /// Активная БД, от которой работает форма ПУ-6.
        /// </summary>
        private static string databaseName = "pu6.sqlite3";
        /// <summary>
        /// Старая БД, из которой переносятся данные в pu6.sqlite3, после установки обновления.
        /// </summary>
        private static string databaseOldName = "pu6_old.sqlite3";
        /// <summary>
        /// Файл pu6_old.sqlite3, который был переименован.
        /// Второй такой файл удалить невозможно сразу, так как не дает блокировка от Windows.
        /// </summary>
        private static string databaseOldNameBackup = "pu6_old.sqlite3.bak";
        /// <summary>
        /// выражение, которое обнуляет Extra1 в tblPU6ActivityPeriod для типа ПОЛЕФАКТ
        /// в формах, не включенных в пачку (не заполнено поле PU6PackId в tblPU6).
        /// </summary>
        private static string extra1DeleteString = "UPDATE tblPU6ActivityPeriod SET Extra1 = null " +
            "WHERE ActivityTypeCode Like '%ПОЛЕФАКТ%' and Extra1 is not null "+
            "AND EXISTS ( SELECT 1 FROM tblPU6 WHERE tblPU6.PU6ID = tblPU6ActivityPeriod.PU6Id AND tblPU6.PU6PackId is null )";

        /// <summary>
        /// Запись в логгер.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("");

        /// <summary>
        /// Обновление версии имени БД.
        /// </summary>
        public static void UpgradeToNewVersion()
        {
            // First install with no active database: the installed file simply becomes the active
            // one and no data is copied.
            if (!File.Exists(databaseName) && File.Exists(databaseInstallName))
            {
                try
                {
                    File.Move(databaseInstallName, databaseName);
                }
                catch (Exception error)
                {
                    log.Error("", error);
                }
                return;
            }
            // Nothing to upgrade unless both the install file and the active database exist.
            if (!File.Exists(databaseInstallName) || !File.Exists(databaseName)) return;
            /// Форма, которая отображается на время обновления ПО
            SplashForm splashForm = new SplashForm();
            /// Показынаем форму на время обновления ПО
            splashForm.ShowSplashScreen("Пожалуйста, дождитесь окончания обновления ПО");
            /// Переименовываем текущую БД(pu6.sqlite3) в pu6_old.sqlite3
            /// Переименовываем БД установки в pu6.sqlite3
            try
            {
                /// Если существует pu6_old.sqlite3, то чтобы во время переименнования тек. базы
                /// на указанное имя не вылетала ошибка, что файл уже существует, временно
                /// переименовываем его в pu6_old.sqlite3.bak.
                if (File.Exists(databaseOldName))
                {
                    // File.Move fails if the target exists, so an earlier old file is moved aside
                    // first; a leftover backup from a previous run would make this move throw and
                    // abort the upgrade.
                    File.Move(databaseOldName, databaseOldNameBackup);
                }
                // Order matters: the active file must be freed before the install file can take
                // its name.
                File.Move(databaseName, databaseOldName);
                File.Move(databaseInstallName, databaseName);
            }
            catch(Exception error)
            {
                log.Error(error.StackTrace, error);
                // Если не смогли переименовать БД установки, то текущей БД возвращаем её имя.
                if (!File.Exists(databaseName) && File.Exists(databaseOldName))
                    File.Move(databaseOldName, databaseName);
                // Если не смогли переименовать текущую БД, то не обновляемся.
                splashForm.CloseForm();
                return;
            }

            // Переменные, которые отвечают, успешно ли перенесены данные
            bool isUpdateTables = true, isUpdateDenoTables = true;
            // Список таблиц, которые находятся в pu6.sqlite3(внутри установочного пакета),
            // а так же присутствуют в pu6_old.sqlite3(база, которая была до обновления).
            List<string> tablesList = new List<string>();
            // These tables exist with the same columns in both files and are copied as a whole.
            tablesList.Add("TBLPU6Pack");
            tablesList.Add("TBLPU6");
            tablesList.Add("TBLPU6ActivityPeriod");
            tablesList.Add("TBLPU6Contribution");
            tablesList.Add("TBLPU6Person");
            tablesList.Add("TBLPPSReply");
            tablesList.Add("TBLPPSReplyMessage");
            tablesList.Add("TBLPPSReport");
            tablesList.Add("TBLPPSReportRow");
            tablesList.Add("TBLPPSReportAddition");
            // Если обновляемся не с версии ниже 4.0
            if (!DictionaryRefresherSqlCeFromSqlCe.IsOutdatedVersionWhenComparedTo("4.0"))
            {
                // The table is added only when the previous data is not older than 4.0.
                tablesList.Add("TblASURPaid");
            }

            DictionaryRefresherSqlCeFromSqlCe dictionaryRefresher = new DictionaryRefresherSqlCeFromSqlCe();
            try
            {
                using (SQLiteConnection connSource = new SQLiteConnection(String.Format("Data Source={0}", databaseOldName)))
                {
                    using (SQLiteConnection connTarget = new SQLiteConnection(String.Format("Data Source={0}", databaseName)))
                    {
                        connSource.Open();
                        connTarget.Open();
                        dictionaryRefresher.UpdateTables(tablesList, connSource, connTarget);
                        // Runs on the target after the copy so that it also clears values brought
                        // over from the old file; only forms not yet in a pack are touched.
                        DeleteExtra1(connTarget);
                    }
                }
            }
            catch (Exception error)
            {
                isUpdateTables = false;
                log.Error(error.StackTrace, error);
            }
            // Список таблиц, которые находятся в pu6.sqlite3(внутри установочного пакета),
            // а так же присутствуют в pu6_old.sqlite3(база, которая была до обновления).Но набор полей в этих таблицах таблицах изменен.
            // Для этих таблиц переносятся только колонки исходной таблицы.
            tablesList = new List<string>();
            // The column set of this table differs between versions, so only the source columns
            // are copied.
            tablesList.Add("TBLPayer");
            try
            {
                using (SQLiteConnection connSource = new SQLiteConnection(String.Format("Data Source={0}", databaseOldName)))
                {
                    using (SQLiteConnection connTarget = new SQLiteConnection(String.Format("Data Source={0}", databaseName)))
                    {
                        connSource.Open();
                        connTarget.Open();
                        dictionaryRefresher.UpdateTablesWithOnlySourceColumns(tablesList, connSource, connTarget);
                    }
                }
            }
            catch (Exception error)
            {
                isUpdateTables = false;
                log.Error(error.StackTrace, error);
            }
            // Список таблиц, которые находятся только в pu6_old.sqlite3(pu6_old.sqlite3 - это база, которая была до обновления),
            // но не находятся в pu6.sqlite3(базе, которая идет со схемой для обновленич), но которые необходимо перенести.
            tablesList = new List<string>();
            // This table exists only in the old file; a failure here is logged but does not mark
            // the upgrade as failed, so the old file may still be deleted.
            tablesList.Add("tblAverageSalary");
            // Перенос этих таблиц
            try
            {
                using (SQLiteConnection connSource = new SQLiteConnection(String.Format("Data Source={0}", databaseOldName)))
                {
                    using (SQLiteConnection connTarget = new SQLiteConnection(String.Format("Data Source={0}", databaseName)))
                    {
                        connSource.Open();
                        connTarget.Open();
                        dictionaryRefresher.UpdateTables(tablesList, connSource, connTarget);
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.StackTrace, error);
            }

            // Если обновляемся с версии ниже 3.0
            if (DictionaryRefresherSqlCeFromSqlCe.IsOutdatedVersionWhenComparedTo("3.0"))
            {
                // Деноминирование таблиц
                DictionaryRefresherDenoHelper dictionaryDenoHelper = new DictionaryRefresherDenoHelper();
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(String.Format("Data Source={0}", databaseName)))
                    {
                        conn.Open();
                        // Runs only for data older than 3.0, after the copy, so it changes the
                        // values just moved into the new file.
                        dictionaryDenoHelper.PerformDeno(conn);
                    }
                    log.Info("Деноминирование данных произведено успешно.");
                }
                catch (Exception error)
                {
                    isUpdateDenoTables = false;
                    log.Error("Деноминирование таблиц. " + error.StackTrace, error);
                }
            }

            // The old file is kept when denomination fails but the copy succeeded, so the data
            // stays available for another attempt.
            if (File.Exists(databaseOldName) & isUpdateTables & isUpdateDenoTables)
            {
                File.Delete(databaseOldName);
            }
            else if(!isUpdateTables)
            {
                // Если ошибка при обновлении, то вернуть все обратно.
                File.Delete(databaseName);
                // Rollback: the new file is discarded and the old data gets the active name again.
                File.Move(databaseOldName, databaseName);
            }

            // После переноса записей из журнала ПУ-6 произойдет перерасчет кодов врачей и код должностей
            new VELLABEXRowDB().UpdateComplexDoctorCodeForReportRows();
            // Recalculation runs whichever branch above was taken, on whatever file is active now.
            new VELLABEXRowDB().UpdateOkrbProfessionSubCodeForReportRows();

            // После обновления БД необходимо закрыть информирующую форму
            splashForm.CloseForm();
        }

        /// <summary>
        /// Метод обнуляет Extra1 в tblPU6ActivityPeriod для форм, не включенных в пачку.
        /// </summary>
        /// <param name="conn">конекшн из промежутка выше до БД с уже перенесенными данными</param>
        private static void DeleteExtra1(SQLiteConnection conn)
        {
            // Pass a connection that is already open.
            using (SQLiteCommand cmd = new SQLiteCommand(extra1DeleteString, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
