/*
 * Reads summary figures for PU-6 rows from the SQLite table tblPU6. The operative tab queries use
 * rows with no pack id, and the archive tab year list uses rows that have one. The two public
 * GetLastQuarterInfo overloads only build a command on the connection from GetConnection and bind
 * its parameters. The shared private overload then runs that command and maps the single
 * aggregated row, so both SQL texts must keep the same column order. The list methods each run a
 * DISTINCT query and drop NULL values.
 */
namespace VELLABEX.Nabivalka.PU6.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using VELLABEX.Nabivalka.PU6.BLL;
    using VELLABEX.Nabivalka.PU6.DAL.Client;

    /// <summary>
    /// Предоставляет доступ к последнему кварталу
    /// </summary>
    internal class LastQuarterInfoDB : BaseDB
    {
        /// <summary>
        /// Получает запрос для выборки последнего квартала
        /// </summary>
        private const string selectCmd = "SELECT " +
            "    year, " +
            "    quarter, " +
            "    COUNT(*) AS formsCount, " +
            "    SUM(ifnull(paymentSum, 0)) AS paymentSum, " +
            "    SUM(ifnull(contributionSum, 0)) AS contributionSum, " +
            "    SUM(ifnull(contribution, 0)) AS contribution " +
            "    FROM tblPU6 WHERE pu6PackId IS NULL GROUP BY year, quarter ORDER BY year DESC, quarter DESC  limit 1";

        /// <summary>
        /// Получает запрос для выборки последнего квартала с фильтрами
        /// </summary>
        private const string selectFilterCmd = "SELECT " +
            "    year, " +
            "    quarter, " +
            "    COUNT(*) AS formsCount, " +
            "    SUM(ifnull(paymentSum, 0)) AS paymentSum, " +
            "    SUM(ifnull(contributionSum, 0)) AS contributionSum, " +
            "    SUM(ifnull(contribution, 0)) AS contribution " +
            "    FROM tblPU6 WHERE pu6PackId IS NULL and (Year = @Year OR @Year = 0) and (Quarter = @Quarter OR @Quarter = 0) and (Tariff = @Tariff OR @Tariff = CAST(0 as decimal)) GROUP BY year, quarter ORDER BY year DESC, quarter DESC limit 1";

        /// <summary>
        /// Получает запрос для выборки актуальных лет
        /// </summary>
        private const string selectActualYearsCmd = "select distinct year from tblPU6 where PU6PackId is null";

        /// <summary>
        /// Получает запрос для выборки актуальных тарифов
        /// </summary>
        private const string selectActualTariffsCmd = "select distinct tariff from tblPU6 where PU6PackId is null";

        /// <summary>
        /// Получает информацию о последнем квартале
        /// </summary>
        /// <returns>Информация о последнем квартале</returns>
        public LastQuarterInfo GetLastQuarterInfo()
        {
            LastQuarterInfo result;

            // The query groups unpacked rows by year and quarter, sorts year and then quarter
            // descending, and keeps only the newest group. NULL amounts count as zero through
            // ifnull, while COUNT(*) counts every row in the group.
            using (SQLiteCommand cmd = new SQLiteCommand(selectCmd, GetConnection()))
            {
                result = GetLastQuarterInfo(cmd);
            }

            return result;

        }

        /// <summary>
        /// Получает информацию о последнем квартале
        /// </summary>
        /// <param name="year">Год</param>
        /// <param name="quarter">Квартал</param>
        /// <param name="tariff">Тариф</param>
        /// <returns>Информация о последнем квартале</returns>
        public LastQuarterInfo GetLastQuarterInfo(int year, int quarter, decimal tariff)
        {
            LastQuarterInfo result;

            // In the filtered query, a value of 0 disables that filter, because each condition
            // also passes when its parameter equals zero. For example, year 0, quarter 3 and
            // tariff 0 return the newest year that has unpacked rows in quarter 3, with totals
            // over all tariffs.
            using (SQLiteCommand cmd = new SQLiteCommand(selectFilterCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@Year", System.Data.DbType.Int32, year));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", System.Data.DbType.Int32, quarter));
                // The tariff is bound as Decimal and compared in SQL with CAST(0 as decimal), so a
                // zero tariff means any tariff.
                cmd.Parameters.Add(CreateInputParameter("@Tariff", System.Data.DbType.Decimal, tariff));

                result = GetLastQuarterInfo(cmd);
            }

            return result;
        }

        /// <summary>
        /// Серия свойств по последней записи
        /// </summary>
        /// <param name="cmd">Команда, результатом которой будет выполнения запроса на поиск последней записи</param>
        /// <returns>Информация о последнем квартале</returns>
        private static LastQuarterInfo GetLastQuarterInfo(SQLiteCommand cmd)
        {
            // Stays null when the query yields no group, which happens when there are no unpacked
            // rows or none pass the filters. The caller then gets null, not a zero-filled object.
            LastQuarterInfo result = null;

            // Only the reader is disposed here; the command stays owned by the calling overload's
            // using block.
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                // Only the first row is read, and the LIMIT 1 in both queries already makes it the
                // newest year and quarter.
                if (reader.Read())
                {
                    result = new LastQuarterInfo();

                    // Ordinals 0 to 5 follow the SELECT list: year, quarter, formsCount,
                    // paymentSum, contributionSum, contribution. Year and quarter are read as
                    // 16-bit integers.
                    result.Year = reader.GetInt16(0);
                    result.Quarter = reader.GetInt16(1);
                    result.FormsCount = reader.GetInt32(2);
                    result.PaymentSum = reader.GetDecimal(3);
                    result.ContributionSum = reader.GetDecimal(4);
                    result.Contribution = reader.GetDecimal(5);
                }
            }

            return result;
        }

        /// <summary>
        /// Получает коллекцию лет для оперативной вкладки
        /// </summary>
        /// <returns>Коллекция лет</returns>
        public List<int> GetYearsInOperativeTab()
        {
            List<int> result = new List<int>();

            using (SQLiteCommand cmd = new SQLiteCommand(selectActualYearsCmd, GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // The query has no ORDER BY, so the years come back in whatever order SQLite
                    // returns them. NULL years are skipped rather than added.
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            result.Add(reader.GetInt16(0));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получает коллекцию тарифов для операивной вкладки
        /// </summary>
        /// <returns>Коллекция тарифов</returns>
        public List<decimal> GetTariffsInOperativeTab()
        {
            List<decimal> result = new List<decimal>();

            // Follows the same pattern as the year list, but over the distinct tariffs of unpacked
            // rows, which are read as decimals.
            using (SQLiteCommand cmd = new SQLiteCommand(selectActualTariffsCmd, GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            result.Add(reader.GetDecimal(0));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получает коллекцию лет для архивной вкладки
        /// </summary>
        /// <returns>Коллекция лет</returns>
        public List<int> GetYearsInArchieveTab()
        {
            List<int> result = new List<int>();

            // Unlike the operative tab queries, this one takes rows that already have a pack id.
            using (SQLiteCommand cmd = new SQLiteCommand("select distinct year from tblPU6 where PU6PackId is not null", GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            result.Add(reader.GetInt16(0));
                        }
                    }
                }
            }

            return result;
        }
    }
}
