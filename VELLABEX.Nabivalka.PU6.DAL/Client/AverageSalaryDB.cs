/*
 * Reads and writes monthly average salary values per year in tblAverageSalary, converting between
 * BaseDTO null values in the DTOs and SQL NULL in both directions. Reads use the shared connection
 * from GetConnection. SaveAverageSalary replaces a whole year inside one transaction: it deletes
 * that year's rows and then inserts the given list, through private helpers that receive the
 * connection and transaction explicitly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class AverageSalaryDB : BaseDB, IAverageSalaryDB
    {
        /// <summary>
        /// ParseReader reads YEAR, MONTH and VALUE by positions 0, 1 and 2, so the column order
        /// here must match; the rows come back ordered by MONTH.
        /// </summary>
        public static string selectCommandByYear = "select YEAR, MONTH, VALUE from tblAverageSalary where YEAR = @YEAR order by MONTH;";

        public static string selectCommandByYearAndMonth = "select VALUE from tblAverageSalary where YEAR = @YEAR and MONTH = @MONTH;";

        public static string deleteCommandByYear = "delete from tblAverageSalary where YEAR = @YEAR;";

        public static string insertCommand = "insert into tblAverageSalary (YEAR, MONTH, VALUE) values(@YEAR, @MONTH, @VALUE);";

        public static string selectRangeYearCommand = "select min(Year), max(Year) from tblAverageSalary;";

        public decimal GetAverageSalary(int year, int month)
        {
            var averageSalary = BaseDTO.Decimal_NullValue;
            using (var command = new SQLiteCommand(selectCommandByYearAndMonth, GetConnection()))
            {
                // A year or month holding the null value is bound as NULL, and YEAR = NULL is
                // never true in SQL, so no row is found.
                command.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, BaseDTO.IsNullValue(year) ? DBNull.Value : (object)year));
                command.Parameters.Add(CreateInputParameter("@MONTH", DbType.Int32, BaseDTO.IsNullValue(month) ? DBNull.Value : (object)month));
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                        averageSalary = reader.IsDBNull(0) ? BaseDTO.GetNullValue(averageSalary) : reader.GetDecimal(0);
                }
            }
            // A missing row or a NULL value reaches this point as the null value and is replaced
            // by long.MaxValue, so callers receive that large number instead of the null value.
            if (BaseDTO.IsNullValue(averageSalary))
                averageSalary = long.MaxValue;
            return averageSalary;
        }

        public List<AverageSalaryDTO> GetAverageSalaries(int year)
        {
            var salaries = new List<AverageSalaryDTO>();
            using (var command = new SQLiteCommand(selectCommandByYear, GetConnection()))
            {
                command.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, BaseDTO.IsNullValue(year) ? DBNull.Value : (object)year));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        AverageSalaryDTO item = ParseReader(reader);
                        salaries.Add(item);
                    }
                }
            }
            return salaries;
        }

        public int[] GetMinAndMaxYear()
        {
            var yearsRange = new int[2];
            using (var command = new SQLiteCommand(selectRangeYearCommand, GetConnection()))
            {
                using (var reader = command.ExecuteReader())
                {
                    // min and max over an empty table still return one row of NULLs, so both slots
                    // then hold the int null value; otherwise slot 0 is the earliest year and slot
                    // 1 the latest.
                    if (reader.Read())
                    {
                        yearsRange[0] = reader.IsDBNull(0) ? BaseDTO.GetNullValue(yearsRange[0]) : reader.GetInt32(0);
                        yearsRange[1] = reader.IsDBNull(1) ? BaseDTO.GetNullValue(yearsRange[1]) : reader.GetInt32(1);
                    }
                }
            }
            return yearsRange;
        }

        public void SaveAverageSalary(int year, List<AverageSalaryDTO> salaries)
        {
            SQLiteConnection conn = GetConnection();
            // The delete and all inserts share one transaction. If any step throws, including
            // iterating a null list, the rollback keeps the year's previous rows and the exception
            // is rethrown.
            SQLiteTransaction tx = conn.BeginTransaction();
            try
            {
                DeleteAverageSalaryByYear(year, conn, tx);
                foreach (AverageSalaryDTO item in salaries)
                {
                    // Each DTO's Year is overwritten with the target year, which also changes the
                    // caller's objects.
                    item.Year = year;
                    Insert(item, conn, tx);
                }
                tx.Commit();
            }
            catch (Exception)
            {
                tx.Rollback();
                throw;
            }
        }

        private static void Insert(AverageSalaryDTO averageSalary, SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(insertCommand, conn, tx))
            {
                // Each column is bound as NULL when its DTO field holds the null value, mirroring
                // how ParseReader maps NULL back to that value.
                command.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, (BaseDTO.IsNullValue(averageSalary.Year) ? DBNull.Value : (object)averageSalary.Year)));
                command.Parameters.Add(CreateInputParameter("@MONTH", DbType.Int32, (BaseDTO.IsNullValue(averageSalary.Month) ? DBNull.Value : (object)averageSalary.Month)));
                command.Parameters.Add(CreateInputParameter("@VALUE", DbType.Decimal, (BaseDTO.IsNullValue(averageSalary.Value) ? DBNull.Value : (object)averageSalary.Value)));
                command.ExecuteNonQuery();
            }
        }

        private static void DeleteAverageSalaryByYear(int year, SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(deleteCommandByYear, conn, tx))
            {
                command.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, BaseDTO.IsNullValue(year) ? DBNull.Value : (object)year));
                command.ExecuteNonQuery();
            }
        }

        private static AverageSalaryDTO ParseReader(SQLiteDataReader reader)
        {
            var item = new AverageSalaryDTO();
            item.Year = reader.IsDBNull(0) ? BaseDTO.GetNullValue(item.Year) : reader.GetInt32(0);
            item.Month = reader.IsDBNull(1) ? BaseDTO.GetNullValue(item.Month) : reader.GetInt32(1);
            item.Value = reader.IsDBNull(2) ? BaseDTO.GetNullValue(item.Value) : reader.GetDecimal(2);
            return item;
        }
    }
}
