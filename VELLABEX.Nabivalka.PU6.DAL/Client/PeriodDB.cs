/*
 * Finds the date ranges during which report rows with a given set of work conditions are in force.
 * The public GetPeriods first checks the two required codes. It then appends one filter per
 * optional criterion to a fixed base query and binds the matching parameters. A private reader
 * turns each result row into a Period. Each range starts no earlier than its report's start date
 * and ends the day before a cancellation date when one is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Методы для работы с информацией о периодах работ в клиентском
    /// приложении
    /// </summary>
    public class PeriodDB : BaseDB, IPeriodDB
    {
        /// <summary>
        /// actualDateFrom is the later of the row's begin date and the report's start date.
        /// Example: the row begins on the 15th and the report starts on the 1st, so the range
        /// starts on the 15th. actualDateTo is the day before cancelDate when one is set, else the
        /// row's end date; a cancel on the 1st of a month ends the range on the last day of the
        /// previous month. DISTINCT merges rows that give identical pairs, rows of type DELETE are
        /// ignored, and the LEFT JOIN keeps rows that have no profession detail.
        /// </summary>
        private const string selectCmd =
            "SELECT DISTINCT\r\n" +
            "                    CASE WHEN date(rr.beginDate) >= date(r.startDate)\r\n" +
            "                        THEN date(rr.beginDate)\r\n" +
            "                        ELSE date(r.startDate)\r\n" +
            "                    END AS actualDateFrom,\r\n" +
            "                    CASE WHEN date(rr.cancelDate) IS NOT NULL \r\n" +
            "                        THEN date(cancelDate, '-1 day')\r\n" +
            "                        ELSE date(rr.endDate)\r\n" +
            "                    END AS actualDateTo\r\n" +
            "            FROM tblVELLABEXReportRow rr\r\n" +
            "                INNER JOIN tblVELLABEXReport r ON r.vellabexReportId = rr.vellabexReportId\r\n" +
            "                LEFT JOIN tblProfessionDetail d ON rr.professionDetailId = d.professionDetailId\r\n" +
            "            WHERE rowType <> 'DELETE'\r\n" +
            "            AND okrbCode = @okrbCode \r\n" +
            "            AND isOKRBProfession = @isOKRBProfession \r\n" +
            "            AND activityTypeCode = @activityTypeCode \r\n" +
            "            AND tariff = @tariff ";


        /// <summary>
        /// Reads both columns with GetDateTime, which parses the text produced by SQLite's date();
        /// no matching rows gives an empty list.
        /// </summary>
        private static List<Period> GetPeriods(SQLiteCommand command)
        {
            List<Period> periods = new List<Period>();
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    periods.Add(new Period(reader.GetDateTime(0), reader.GetDateTime(1)));
                }
            }
            return periods;
        }

        /// <summary>
        /// Получение списка периодов
        /// </summary>
        /// <param name="activityTypeCode">Код вида деятельности</param>
        /// <param name="tariff">Тариф</param>
        /// <param name="professionCode">Код профессии</param>
        /// <param name="isOkrb">Если true - профессии, иначе - занятия</param>
        /// <param name="professionSubCode">Код профессиональной группы</param>
        /// <param name="specialMark1">Первая отраслевые отметка</param>
        /// <param name="specialMark2">Вторая отраслевая отметка</param>
        /// <param name="complexDoctorCode">Код характера труда по обобщеннному справочнику</param>
        /// <param name="professionDetailCode">Код характера труда из соответствующего справочника</param>
        /// <param name="professionDetailTypeCode">Код справочника</param>
        /// <returns>Список периодов</returns>
        public List<Period> GetPeriods(string activityTypeCode, decimal tariff, int professionCode, bool isOkrb,
            int professionSubCode, string specialMark1, string specialMark2, int complexDoctorCode, int professionDetailCode, int professionDetailTypeCode)
        {
            // Working copy of the query; filters are appended to it below, and selectCmd stays
            // unchanged.
            string queryText = selectCmd;

            // Without an activity type or profession code, the method returns null rather than an
            // empty list, so callers must handle both outcomes.
            if (BaseDTO.IsNullValue(activityTypeCode) || BaseDTO.IsNullValue(professionCode))
            {
                return null;
            }

            using (SQLiteCommand selectPeriodsCommand = new SQLiteCommand())
            {
                selectPeriodsCommand.Parameters.Add(CreateInputParameter("@okrbCode", DbType.Int32, professionCode));
                selectPeriodsCommand.Parameters.Add(CreateInputParameter("@activityTypeCode", DbType.String, activityTypeCode));
                selectPeriodsCommand.Parameters.Add(CreateInputParameter("@tariff", DbType.Decimal, tariff));
                // The boolean is bound as 1 or 0.
                selectPeriodsCommand.Parameters.Add(CreateInputParameter("@isOKRBProfession", DbType.Byte, isOkrb ? 1 : 0));

                // Профессионально-квалификационная группа
                if (!BaseDTO.IsNullValue(professionSubCode))
                {
                    // Each optional criterion follows this pattern: a set value adds an equality
                    // with its own parameter, and an unset one adds "is null". An unset criterion
                    // therefore means the row must lack that value too, not "any value"; each SQL
                    // fragment and its parameter must stay paired.
                    queryText += "\r\nAND subcode = @subcode ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@subcode", DbType.Int32, professionSubCode));
                }
                else
                    queryText += "\r\nAND subcode is null ";

                // Код характера труда
                if (!BaseDTO.IsNullValue(professionDetailCode))
                {
                    queryText += "\r\nAND professionDetailCode = @professionDetailCode ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@professionDetailCode", DbType.Int32, professionDetailCode));
                }
                else
                    queryText += "\r\nAND professionDetailCode is null ";

                // Код характера труда по обобщенному справочнику
                if (!BaseDTO.IsNullValue(complexDoctorCode))
                {
                    queryText += "\r\nAND complexDoctorCode = @complexDoctorCode ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@complexDoctorCode", DbType.Int32, complexDoctorCode));
                }
                else
                    queryText += "\r\nAND complexDoctorCode is null ";

                // Первая отметка
                if (!BaseDTO.IsNullValue(specialMark1))
                {
                    queryText += "\r\nAND specialMark = @specialMark1 ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@specialMark1", DbType.String, specialMark1));
                }
                else
                    queryText += "\r\nAND specialMark is null ";

                // Вторая отметка
                if (!BaseDTO.IsNullValue(specialMark2))
                {
                    queryText += "\r\nAND specialMark2 = @specialMark2 ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@specialMark2", DbType.String, specialMark2));
                }
                else
                    queryText += "\r\nAND specialMark2 is null ";

                // Код справочника
                if (!BaseDTO.IsNullValue(professionDetailTypeCode))
                {
                    // Filters on the LEFT-joined detail table; the "is null" branch also matches
                    // rows that have no detail record at all, since their joined columns are NULL.
                    queryText += "\r\nAND d.professionDetailTypeCode = @professionDetailTypeCode ";
                    selectPeriodsCommand.Parameters.Add(CreateInputParameter("@professionDetailTypeCode", DbType.Int32, professionDetailTypeCode));
                }
                else
                    queryText += "\r\nAND d.professionDetailTypeCode is null ";

                // CommandText is set only after all fragments are appended, and the connection
                // from GetConnection is attached last.
                selectPeriodsCommand.CommandText = queryText;
                selectPeriodsCommand.Connection = GetConnection();

                return GetPeriods(selectPeriodsCommand);
            }

        }
    }
}
