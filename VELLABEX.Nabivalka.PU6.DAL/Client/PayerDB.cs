/*
 * Reads and writes the payer record kept in the TBLPAYER table of the client SQLite database.
 * Reads go through private reader helpers that map the first returned row to a VELLABEXPayerDTO.
 * The connection comes either from GetConnection or is opened from a given connection string, and
 * a shorter query variant fills only the id, UNP and short name. Saving opens a transaction,
 * checks whether any payer row exists, then inserts or updates through one parameter-binding
 * helper, and commits only when exactly one row changed. SavePayerAndClearDB also deletes all
 * reports and packs in that same transaction before the update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Методы для работы с справочником ПУ6 в клиентском
    /// приложении
    /// </summary>
    public class PayerDB : BaseDB, IPayerDB
    {
        /// <summary>
        /// No WHERE clause: every row of TBLPAYER is selected, and the readers below keep only the
        /// first row the reader returns.
        /// </summary>
        private static readonly string selectCmd = "SELECT payerId, unp, cShortName, "
                + "FSZNREGDATE, CREGDATE, DONOTCHECKREGANDLIQDATES, "
                + "LiqSolutionDate, CPAYERSTATECODE "
                + "FROM TBLPAYER";

        /// <summary>
        /// Same unfiltered select, limited to the three columns that GetPayerForImportReportRows
        /// fills.
        /// </summary>
        private static readonly string selectForImportReportRowsCmd = "SELECT payerId, unp, cShortName "
                + "FROM TBLPAYER";

        private static readonly string insertCmd = "INSERT INTO TBLPAYER (payerId, unp, cShortName, FSZNREGDATE, CREGDATE, DONOTCHECKREGANDLIQDATES, LiqSolutionDate, "
                + "CPAYERSTATECODE) VALUES (@payerId, @unp, @cShortName, @FSZNREGDATE, @CREGDATE, @DONOTCHECKREGANDLIQDATES, @LiqSolutionDate, @CPAYERSTATECODE)";

        /// <summary>
        /// The UPDATE has no WHERE clause, so it rewrites every row in TBLPAYER, payerId included.
        /// Execute counts this as success only when exactly one row was affected, which holds only
        /// while the table has a single row.
        /// </summary>
        private static readonly string updateCmd = "UPDATE TBLPAYER SET payerId = @payerId"
                + ", unp = @unp, cShortName = @cShortName"
                + ", FSZNREGDATE = @FSZNREGDATE"
                + ", CREGDATE = @CREGDATE"
                + ", DONOTCHECKREGANDLIQDATES = @DONOTCHECKREGANDLIQDATES"
                + ", LiqSolutionDate = @LiqSolutionDate"
                + ", CPAYERSTATECODE = @CPAYERSTATECODE ";


        /// <summary>
        /// Получение информации о плательщике
        /// </summary>
        /// <param name="command">SQL-команда</param>
        /// <returns>Плательщик</returns>
        private static VELLABEXPayerDTO GetPayer(SQLiteCommand command)
        {
            // Stays null when the query returns no rows; PayerExists, SavePayer and
            // SavePayerAndClearDB read null as "no payer stored".
            VELLABEXPayerDTO payer = null;

            using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
            {
                if (reader.Read())
                {
                    payer = new VELLABEXPayerDTO();
                    // A NULL column is replaced by BaseDTO.GetNullValue for the property's type,
                    // so a missing value becomes the DTO's null marker. Convert.ToInt32 accepts
                    // whatever numeric type the provider returns and throws OverflowException
                    // outside the Int32 range.
                    payer.PayerId = reader.IsDBNull(0) ? BaseDTO.GetNullValue(payer.PayerId) : Convert.ToInt32(reader.GetValue(0));
                    payer.UNP = reader.IsDBNull(1) ? BaseDTO.GetNullValue(payer.UNP) : Convert.ToInt32(reader.GetValue(1));
                    payer.ShortName = reader.IsDBNull(2) ? BaseDTO.GetNullValue(payer.ShortName) : reader.GetString(2);
                    // Date columns are read with GetDateTime, so a stored value the provider
                    // cannot convert to DateTime throws here and escapes to the caller.
                    payer.FSZNRegDate = reader.IsDBNull(3) ? BaseDTO.GetNullValue(payer.FSZNRegDate) : reader.GetDateTime(3);
                    payer.GosRegDate = reader.IsDBNull(4) ? BaseDTO.GetNullValue(payer.GosRegDate) : reader.GetDateTime(4);
                    payer.DoNotCheckRegAndLiqDates = reader.IsDBNull(5) ? BaseDTO.GetNullValue(payer.DoNotCheckRegAndLiqDates) : Convert.ToInt32(reader.GetValue(5));
                    payer.LiqSolutionDate = reader.IsDBNull(6) ? BaseDTO.GetNullValue(payer.LiqSolutionDate) : reader.GetDateTime(6);
                    payer.PayerStateCode = reader.IsDBNull(7) ? BaseDTO.GetNullValue(payer.PayerStateCode) : Convert.ToInt32(reader.GetValue(7));
                }
            }
            return payer;
        }

        /// <summary>
        /// Получение информации о плательщике для импорта строк из 
        /// файлов сверки
        /// </summary>
        /// <param name="command">SQL-команда</param>
        /// <returns>Плательщик</returns>
        private static VELLABEXPayerDTO GetPayerForImportReportRows(SQLiteCommand command)
        {
            // Same mapping as GetPayer, but only for the first three columns; the other DTO
            // properties keep the values a new VELLABEXPayerDTO starts with.
            VELLABEXPayerDTO payer = null;

            using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
            {
                if (reader.Read())
                {
                    payer = new VELLABEXPayerDTO();
                    payer.PayerId = reader.IsDBNull(0) ? BaseDTO.GetNullValue(payer.PayerId) : Convert.ToInt32(reader.GetValue(0));
                    payer.UNP = reader.IsDBNull(1) ? BaseDTO.GetNullValue(payer.UNP) : Convert.ToInt32(reader.GetValue(1));
                    payer.ShortName = reader.IsDBNull(2) ? BaseDTO.GetNullValue(payer.ShortName) : reader.GetString(2);
                }
            }
            return payer;

        }


        /// <summary>
        /// Получение информации о текущем плательщике
        /// </summary>
        /// <param name="payerID">Id плательщика</param>
        /// <returns>Плательщик</returns>
        public VELLABEXPayerDTO GetPayer(int payerID = int.MinValue)
        {
            // Runs on the connection from GetConnection; the using block disposes only the
            // command, not that connection.
            using (SQLiteCommand selectPayerCommand = new SQLiteCommand(selectCmd, GetConnection()))
            {
                return GetPayer(selectPayerCommand);
            }
            
        }

        /// <summary>
        /// Three-column counterpart of GetPayer on the connection from GetConnection.
        /// </summary>
        public VELLABEXPayerDTO GetPayerForImportReportRows(int payerID = int.MinValue)
        {
            using (SQLiteCommand selectPayerCommand = new SQLiteCommand(selectForImportReportRowsCmd, GetConnection()))
            {
                return GetPayerForImportReportRows(selectPayerCommand);
            }

        }

    
        /// <summary>
        /// Opens its own connection from the given string and disposes it on return, so a payer can
        /// be read from another database without touching the connection GetConnection supplies.
        /// </summary>
        public VELLABEXPayerDTO GetPayer(string connectionString)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (SQLiteCommand selectPayerCommand = new SQLiteCommand(selectCmd, connection))
                {
                    return GetPayer(selectPayerCommand);
                }
            }
        }
        /// <summary>
        /// Same as the overload above, with the three-column query.
        /// </summary>
        public VELLABEXPayerDTO GetPayerForImportReportRows(string connectionString)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (SQLiteCommand selectPayerCommand = new SQLiteCommand(selectForImportReportRowsCmd, connection))
                {
                    return GetPayerForImportReportRows(selectPayerCommand);
                }
            }
        }

        /// <summary>
        /// Сохранение информации о плательщике
        /// </summary>
        /// <param name="payer">Плательщик</param>
        /// <returns>True - если информация сохранена успешно, иначе - false</returns>
        public bool SavePayer(VELLABEXPayerDTO payer)
        {
            SQLiteConnection conn = GetConnection();

            // Inside the try, every path ends in Commit or Rollback, so the insert or update below
            // is never left pending in tx.
            SQLiteTransaction tx = GetConnection().BeginTransaction();

            try
            {
                // An empty table (GetPayer returns null) leads to INSERT; otherwise the UPDATE
                // overwrites the stored row. A false result means the write did not affect exactly
                // one row, and the work is rolled back.
                bool result = GetPayer() == null ? InsertPayer(payer, conn, tx) : UpdatePayer(payer, conn, tx);
                if (result)
                {
                    tx.Commit();
                }
                else
                {
                    tx.Rollback();
                }

                return result;
            }
            catch
            {
                // Any exception is swallowed after the rollback, so the caller sees only false and
                // gets no error details.
                tx.Rollback();
                return false;
            }
        }

        //Добавлена для того чтобы  обойти триггер базы, когда ничего перед обновлением для плательщика не очистишь,
        //отменялся весь период обновления. Нужно делать очистку перед обновлением для определенного плательщика.
        public bool SavePayerAndClearDB(VELLABEXPayerDTO payer)
        {
            SQLiteConnection conn = GetConnection();

            SQLiteTransaction tx = GetConnection().BeginTransaction();

            try
            {
                // Clearing happens only on the update branch; inserting into an empty payer table
                // leaves reports and packs as they are.
                bool result = GetPayer() == null ? InsertPayer(payer, conn, tx) : UpdatePayerAndClearDB(payer, conn, tx);
                if (result)
                {
                    tx.Commit();
                }
                else
                {
                    tx.Rollback();
                }

                return result;
            }
            catch
            {
                tx.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Uses the same parameter set as the update, bound through Execute.
        /// </summary>
        private static bool InsertPayer(VELLABEXPayerDTO payer, SQLiteConnection conn, SQLiteTransaction tx)
        {
            return Execute(insertCmd, payer, conn, tx);
        }

        private static bool UpdatePayer(VELLABEXPayerDTO payer, SQLiteConnection conn, SQLiteTransaction tx)
        {
            return Execute(updateCmd, payer, conn, tx);
        }
        private static bool UpdatePayerAndClearDB(VELLABEXPayerDTO payer, SQLiteConnection conn, SQLiteTransaction tx)
        {

            // Both deletions receive conn and tx. If the payer update below does not affect
            // exactly one row, SavePayerAndClearDB rolls them back together with it.
            ReportDB reportDB = new ReportDB();
            reportDB.DeleteAllReports(conn, tx);

            PackDB packDB = new PackDB();
            packDB.RemoveAllPacks(conn, tx);

            return Execute(updateCmd, payer, conn, tx);
        }

        private static bool Execute(string cmdText, VELLABEXPayerDTO payer, SQLiteConnection conn, SQLiteTransaction tx)
        {
            // The command is enlisted in tx, so it runs inside the caller's transaction.
            using (SQLiteCommand command = new SQLiteCommand(cmdText, conn, tx))
            {
                // Параметры команды
                command.Parameters.Add(CreateInputParameter("@payerId", DbType.Int32, payer.PayerId));
                command.Parameters.Add(CreateInputParameter("@unp", DbType.Int32, payer.UNP));
                command.Parameters.Add(CreateInputParameter("@cShortName", DbType.String, payer.ShortName));
                // An unset date passes the DTO's null marker value through as it is, whereas the
                // two integer fields below pass DBNull.Value, which stores SQL NULL.
                command.Parameters.Add(CreateInputParameter("@FSZNREGDATE", DbType.DateTime, BaseDTO.IsNullValue(payer.FSZNRegDate) ? BaseDTO.GetNullValue(payer.FSZNRegDate) : payer.FSZNRegDate));
                command.Parameters.Add(CreateInputParameter("@CREGDATE", DbType.DateTime, BaseDTO.IsNullValue(payer.GosRegDate) ? BaseDTO.GetNullValue(payer.GosRegDate) : payer.GosRegDate));
                command.Parameters.Add(CreateInputParameter("@DONOTCHECKREGANDLIQDATES", DbType.Int32, BaseDTO.IsNullValue(payer.DoNotCheckRegAndLiqDates) ? DBNull.Value : (object)payer.DoNotCheckRegAndLiqDates));
                command.Parameters.Add(CreateInputParameter("@LiqSolutionDate", DbType.DateTime, BaseDTO.IsNullValue(payer.LiqSolutionDate) ? BaseDTO.GetNullValue(payer.LiqSolutionDate) : payer.LiqSolutionDate));                
                command.Parameters.Add(CreateInputParameter("@CPAYERSTATECODE", DbType.Int32, BaseDTO.IsNullValue(payer.PayerStateCode) ? DBNull.Value : (object)payer.PayerStateCode));

                // Выполнение команды
                return command.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// True when the table has at least one payer row; it relies on the same unfiltered read as
        /// GetPayer.
        /// </summary>
        public bool PayerExists()
        {
            return GetPayer() != null;
        }




        /// <summary>
        /// Not supported by this class; always throws NotSupportedException.
        /// </summary>
        public List<VELLABEXPayerDTO> GetPersonPayers(string ensuranceNum)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public VELLABEXPayerDTO GetPreviousPayer(VELLABEXPayerDTO payer, PersonDTO person)
        {
            throw new NotSupportedException();
        }
    }
}
