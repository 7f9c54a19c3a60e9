/*
 * Stores and reads tblASURPaid rows, one per year-and-quarter period, each holding a yearly
 * amount, three monthly amounts and an edit date. All reads go through GetASURPaidRecords, which
 * maps each row into an ASURPaid and turns NULL columns into type defaults. AddASURPaidRecord
 * first looks up the period with GetASURPaidRecordByYearQuarter so that each period stays unique.
 * It then inserts or updates depending on whether the object is new. GetMaxASURPaidRecord picks
 * the latest period by ranking year and quarter together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    ///     Rerefence class to maintain <see cref="ASURPaid" /> objects in a SQLite database.
    /// </summary>
    public class ASURPaidDB : BaseDB
    {
        /// <summary>
        /// GetASURPaidRecordByYearQuarter appends a WHERE clause to this text, so it must not gain
        /// a WHERE, ORDER BY or trailing semicolon.
        /// </summary>
        private static readonly string selectCmd = "SELECT p.Id, p.Year, p.Quarter, p.PayedYear, p.Month1, p.Month2, " +
                                                   "p.Month3, p.EditDate FROM tblASURPaid p";

        private static readonly string insertCmd = "INSERT INTO tblASURPaid(" +
                                                   "Year, Quarter, PayedYear, Month1, Month2, Month3, EditDate) " +
                                                   "VALUES(@Year, @Quarter, @PayedYear, @Month1, @Month2, @Month3, @EditDate)";

        private static readonly string updateCmd = "UPDATE tblASURPaid SET Year = @Year, Quarter = @Quarter, PayedYear = @PayedYear, " +
                                                   "Month1 = @Month1, Month2 = @Month2, Month3 = @Month3, EditDate = @EditDate WHERE Id = @Id";

        private static readonly string deleteCmd = "DELETE FROM tblASURPaid WHERE Id = @Id";

        /// <summary>
        /// Ranks periods by year*4 + quarter so a single number orders them. With quarters 1 to 4,
        /// year Y quarter 4 gives 4Y+4 and year Y+1 quarter 1 gives 4Y+5, so the later period sorts
        /// first under DESC and LIMIT 1 keeps only that row.
        /// </summary>
        private static readonly string getMaxRecordCmd = @"SELECT er.* FROM (SELECT q.year*4 + q.quarter AS ww,q.* FROM tblASURPaid q) AS er ORDER BY ww DESC limit 1;";

        /// <summary> Method returns list of all ASURPaid records </summary>
        /// <returns> List of all ASURPaid </returns>
        public List<ASURPaid> GetTransfers()
        {
            // selectCmd has no ORDER BY, so rows come back in whatever order the engine yields
            // them; an empty table gives an empty list rather than null.
            using (var cmd = new SQLiteCommand(selectCmd, GetConnection()))
            {
                return GetASURPaidRecords(cmd);
            }
        }

        /// <summary>
        /// Columns are looked up by name, so any query returning these names maps here, including
        /// getMaxRecordCmd, whose extra ww column is ignored. The reader is disposed before
        /// returning, while the command stays owned by the caller.
        /// </summary>
        private static List<ASURPaid> GetASURPaidRecords(SQLiteCommand command)
        {
            var result = new List<ASURPaid>();
            using (var reader = command.ExecuteReader(CommandBehavior.SingleResult))
            {
                while (reader.Read())
                {
                    // Year and Quarter are held as strings on ASURPaid, so the stored numbers
                    // become text here, and AddASURPaidRecord and InsertRecord convert them back
                    // with Convert.ToInt32.
                    var record = new ASURPaid
                                {
                                    Id = FetchReturnedValue<int>(reader.GetValue(reader.GetOrdinal("ID"))),
                                    Year = FetchReturnedValue<string>(reader.GetValue(reader.GetOrdinal("Year"))),
                                    Quarter = FetchReturnedValue<string>(reader.GetValue(reader.GetOrdinal("Quarter"))),
                                    PayedYear = FetchReturnedValue<decimal>(reader.GetValue(reader.GetOrdinal("PayedYear"))),
                                    Month1 = FetchReturnedValue<decimal>(reader.GetValue(reader.GetOrdinal("Month1"))),
                                    Month2 = FetchReturnedValue<decimal>(reader.GetValue(reader.GetOrdinal("Month2"))),
                                    Month3 = FetchReturnedValue<decimal>(reader.GetValue(reader.GetOrdinal("Month3"))),
                                    EditDate = FetchReturnedValue<DateTime>(reader.GetValue(reader.GetOrdinal("EditDate")))
                                };
                    result.Add(record);
                }
            }
            return result;
        }

        /// <summary>
        /// A database NULL becomes default(T): 0 for int and decimal, null for string and
        /// DateTime.MinValue for DateTime. Any other value goes through Convert.ChangeType, which
        /// throws when it cannot convert, for example an integer too large for int.
        /// </summary>
        private static T FetchReturnedValue<T>(object value)
        {
            if (value != DBNull.Value)
                return (T)Convert.ChangeType(value, typeof(T));
            return default(T);
        }

        /// <summary>
        ///     Method adds new <see cref="ASURPaid" /> record for specified period.
        ///     If record already exists, it will be updated.
        /// </summary>
        /// <param name="asurPaid"> Record to be saved </param>
        /// <exception cref="ArgumentNullException"> Throws if specified ASURPaid is null </exception>
        /// <exception cref="DuplicatedASURPaidException">
        ///     Records with the same year and quarter should not exist, otherwise
        ///     the exception is thrown.
        /// </exception>
        public bool AddASURPaidRecord(ASURPaid asurPaid)
        {
            if (asurPaid == null)
                throw new ArgumentNullException("ASURPaid");
            // Non-numeric Year or Quarter text throws FormatException here before anything is
            // written, while a null string converts to 0.
            var duplicate = GetASURPaidRecordByYearQuarter(Convert.ToInt32(asurPaid.Year), Convert.ToInt32(asurPaid.Quarter));
            if (duplicate != null)
            {
                // A row for the same period is accepted only when it is this very record being
                // updated. With an existing row Id 5 for the period, saving Id 5 goes on to
                // UpdateRecord, while a new record or one with Id 7 throws.
                if (asurPaid.IsNew() || (!asurPaid.IsNew() && asurPaid.Id != duplicate.Id))
                {
                    throw new DuplicatedASURPaidException(
                        string.Format("В БД уже существует запись о перечислениях за указанный период: год {0}, квартал {1}!",
                                      asurPaid.Year, asurPaid.Quarter));
                }
            }
            // The result is true when at least one row was affected, so an update whose Id matches
            // no row returns false.
            var count = asurPaid.IsNew() ? InsertRecord(asurPaid) : UpdateRecord(asurPaid);
            return count != 0;
        }

        /// <summary>
        ///     Method returns <see cref="ASURPaid" /> record for the latest period, or null if there is no
        ///     records at all.
        /// </summary>
        public ASURPaid GetMaxASURPaidRecord()
        {
            // Returns null on an empty table; because of LIMIT 1 the list holds at most one row.
            using (var cmd = new SQLiteCommand(getMaxRecordCmd, GetConnection()))
            {
                IList<ASURPaid> result = GetASURPaidRecords(cmd);
                switch (result.Count)
                {
                    case 0:
                        return null;
                    case 1:
                        return result[0];
                }
                throw new ApplicationException(string.Format("Method GetMaxASURPaidRecord returns {0} rows", result.Count));
            }
        }

        /// <summary>
        ///     Method returns record for specified year and quarter, or null if there is no such record.
        /// </summary>
        /// <param name="year"> Year </param>
        /// <param name="quarter"> Quarter </param>
        public ASURPaid GetASURPaidRecordByYearQuarter(int year, int quarter)
        {
            using (var cmd = new SQLiteCommand(selectCmd + " WHERE Year = @Year AND Quarter = @Quarter ",
                                               GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@Year", DbType.Int32, year));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", DbType.Int32, quarter));
                IList<ASURPaid> result = GetASURPaidRecords(cmd);
                // More than one row for a period throws ApplicationException; AddASURPaidRecord
                // relies on this lookup to keep each year and quarter to a single row.
                switch (result.Count)
                {
                    case 0:
                        return null;
                    case 1:
                        return result[0];
                }
                throw new ApplicationException(string.Format("Method GetASURPaidRecordByYearQuarter returns {0} rows", result.Count));
            }
        }

        private int InsertRecord(ASURPaid asurPaid)
        {
            int result;
            using (var cmd = new SQLiteCommand(insertCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@Year", DbType.Int32, Convert.ToInt32(asurPaid.Year)));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", DbType.Int32, Convert.ToInt32(asurPaid.Quarter)));
                cmd.Parameters.Add(CreateInputParameter("@PayedYear", DbType.Decimal, asurPaid.PayedYear));
                cmd.Parameters.Add(CreateInputParameter("@Month1", DbType.Decimal, asurPaid.Month1));
                cmd.Parameters.Add(CreateInputParameter("@Month2", DbType.Decimal, asurPaid.Month2));
                cmd.Parameters.Add(CreateInputParameter("@Month3", DbType.Decimal, asurPaid.Month3));
                // An EditDate holding the BaseDTO null value is stored as NULL, which
                // FetchReturnedValue later reads back as DateTime.MinValue.
                cmd.Parameters.Add(BaseDTO.IsNullValue(asurPaid.EditDate)
                                             ? CreateInputParameter("@EditDate", DbType.DateTime, DBNull.Value)
                                             : CreateInputParameter("@EditDate", DbType.DateTime, asurPaid.EditDate));
                result = cmd.ExecuteNonQuery();
            }
            return result;
        }

        private static int UpdateRecord(ASURPaid asurPaid)
        {
            int result;
            using (var cmd = new SQLiteCommand(updateCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@Id", DbType.Int32, asurPaid.Id));
                cmd.Parameters.Add(CreateInputParameter("@Year", DbType.Int32, asurPaid.Year));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", DbType.Int32, asurPaid.Quarter));
                cmd.Parameters.Add(CreateInputParameter("@PayedYear", DbType.Decimal, asurPaid.PayedYear));
                cmd.Parameters.Add(CreateInputParameter("@Month1", DbType.Decimal, asurPaid.Month1));
                cmd.Parameters.Add(CreateInputParameter("@Month2", DbType.Decimal, asurPaid.Month2));
                cmd.Parameters.Add(CreateInputParameter("@Month3", DbType.Decimal, asurPaid.Month3));
                // EditDate is set to the current local time on every update, whatever the object
                // holds, whereas InsertRecord keeps the caller's value.
                cmd.Parameters.Add(CreateInputParameter("@EditDate", DbType.DateTime, DateTime.Now));
                result = cmd.ExecuteNonQuery();
            }
            return result;
        }

        /// <summary>
        ///     Method deletes specified <see cref="ASURPaid" /> record.
        /// </summary>
        /// <param name="id"> Identifier of record to be deleted </param>
        /// <exception cref="ArgumentNullException">
        ///     Throws if specified ASURPaid is null
        /// </exception>
        public int DeleteASURPaidRecord(int id)
        {
            // int.MinValue is rejected as no identifier. Any other Id runs the delete, and the
            // result is the number of rows removed: 0 when no row has that Id.
            if (id == int.MinValue)
                throw new ArgumentNullException("ASURPaid");
            int result;
            using (var cmd = new SQLiteCommand(deleteCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@Id", DbType.Int32, id));
                result = cmd.ExecuteNonQuery();
            }
            return result;
        }
    }
}
