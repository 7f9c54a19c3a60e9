using System;
using System.Collections.Generic;
using System.Globalization;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Общие для правил проверки значения и преобразования.
    /// </summary>
    internal static class RuleUtils
    {
        public static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// DateTime.MinValue, как и null-значение, означает, что дата не указана.
        /// </summary>
        public static bool IsEmpty(DateTime value)
        {
            return BaseDTO.IsNullValue(value) || value == DateTime.MinValue;
        }

        /// <summary>
        /// Исходная, корректирующая и на назначение пенсии: периоды стажа лежат в отчетном периоде.
        /// </summary>
        public static bool IsQuarterType(PU6Type pu6Type)
        {
            return pu6Type == PU6Type.Initial || pu6Type == PU6Type.Correct || pu6Type == PU6Type.Appointment;
        }

        /// <summary>
        /// Отменяющая и формы с задолженностью: одна запись о стаже без дат.
        /// </summary>
        public static bool IsRejectionType(PU6Type pu6Type)
        {
            return pu6Type == PU6Type.Cancel || pu6Type == PU6Type.InitialDebitor
                   || pu6Type == PU6Type.AppointmentDebitor || pu6Type == PU6Type.CorrectDebitor;
        }

        /// <summary>
        /// Начало отчетного периода - 1 января года формы, как в редакторе формы. При незаданных
        /// годе или квартале - DateTime.MinValue.
        /// </summary>
        public static DateTime GetReportStartDate(PU6DTO pu6)
        {
            return pu6.Year > 0 && pu6.Quarter > 0 ? new DateTime(pu6.Year, 1, 1) : DateTime.MinValue;
        }

        /// <summary>
        /// Последний день квартала формы, например 30.06 для второго квартала.
        /// </summary>
        public static DateTime GetReportEndDate(PU6DTO pu6)
        {
            return pu6.Year > 0 && pu6.Quarter > 0
                ? new DateTime(pu6.Year, 1, 1).AddMonths(3 * pu6.Quarter).AddDays(-1)
                : DateTime.MinValue;
        }

        public static List<ActivityPeriodDTO> GetActivityPeriods(PU6DTO pu6)
        {
            return pu6.ActivityPeriods ?? new List<ActivityPeriodDTO>();
        }

        /// <summary>
        /// Начало сообщения о записи о стаже, номер записи считается с 1.
        /// </summary>
        public static string GetPeriodPrefix(int index)
        {
            return string.Format("Запись о стаже №{0}: ", index + 1);
        }

        public static string ToDateString(DateTime date)
        {
            return date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Дата регистрации плательщика - более ранняя из дат регистрации в ФСЗН и государственной
        /// регистрации; null, если ни одна не указана.
        /// </summary>
        public static DateTime? GetRegistrationDate(VELLABEXPayerDTO payer)
        {
            DateTime? result = null;
            if (!IsEmpty(payer.FSZNRegDate))
            {
                result = payer.FSZNRegDate;
            }
            if (!IsEmpty(payer.GosRegDate) && (result == null || payer.GosRegDate < result))
            {
                result = payer.GosRegDate;
            }
            return result;
        }

        public static DateTime? GetLiquidationDate(VELLABEXPayerDTO payer)
        {
            return IsEmpty(payer.LiqSolutionDate) ? (DateTime?)null : payer.LiqSolutionDate;
        }
    }
}
