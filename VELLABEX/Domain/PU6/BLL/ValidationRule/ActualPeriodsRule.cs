/*
 * For quarter-type forms, each activity-period record with both dates must lie inside one actual
 * profession period loaded through context.RowDB. A record that lies in none of them gets a
 * message listing the actual periods that cross the report period. The periods are loaded at most
 * once per form, and only when a fully dated record needs them. If the load returns null, the
 * check ends without messages.
 */
using System.Collections.Generic;
using System.Linq;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Каждая запись о стаже с обеими датами целиком лежит в одном актуальном периоде профессии
    /// по строкам перечней (с тем же кодом вида деятельности, тарифом, профессией, отметками и
    /// характером труда).
    /// </summary>
    public class ActualPeriodsRule : PU6Rule
    {
        private const string ActivityPeriodWithReportRowError = "Данный период не соответствует актуальному периоду профессии по перечню.";
        private const string ActivityPeriodActualPeriodInfo = "Актуальный период профессии по перечню равен:";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (!RuleUtils.IsQuarterType(pu6.PU6Type))
            {
                return;
            }

            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            List<Period> actualPeriods = null;
            var reportPeriod = new Period(RuleUtils.GetReportStartDate(pu6), RuleUtils.GetReportEndDate(pu6));

            for (int i = 0; i < periods.Count; i++)
            {
                ActivityPeriodDTO period = periods[i];
                if (RuleUtils.IsEmpty(period.DateFrom) || RuleUtils.IsEmpty(period.DateTo))
                {
                    continue;
                }

                // The periods are loaded on the first fully dated record and reused for the rest;
                // forms without such a record never query RowDB.
                if (actualPeriods == null)
                {
                    actualPeriods = LoadActualPeriods(pu6, context);
                    // A null result ends the whole check. An empty list would instead flag every
                    // dated record.
                    if (actualPeriods == null)
                    {
                        return;
                    }
                }

                var activityPeriod = new Period(period.DateFrom, period.DateTo);
                if (actualPeriods.Exists(actual => actual.Contains(activityPeriod)))
                {
                    continue;
                }

                // В сообщение выводятся актуальные периоды, пересекающиеся с отчетным периодом;
                // без них двоеточие не ставится.
                string actualText = ActivityPeriodActualPeriodInfo + string.Join(",", actualPeriods.Where(actual => actual.IsCross(reportPeriod)));
                messages.Add(new RuleMessage(pu6, RuleUtils.GetPeriodPrefix(i)
                    + ActivityPeriodWithReportRowError + " " + actualText.TrimEnd(':') + "."));
            }
        }

        private static List<Period> LoadActualPeriods(PU6DTO pu6, PU6ValidationContext context)
        {
            // A missing profession or detail sends BaseDTO null markers instead of the detail
            // codes. An unset tariff is sent as zero, and empty special marks as
            // BaseDTO.String_NullValue.
            ProfessionDetailDTO detail = pu6.ProfessionDTO != null ? pu6.ProfessionDTO.ProfessionDetail : null;

            return context.RowDB.LoadActualPeriods(pu6.PayerId, pu6.ActivityTypeCode,
                BaseDTO.IsNullValue(pu6.Tariff) ? decimal.Zero : pu6.Tariff,
                pu6.ProfessionCode, pu6.IsOKRB, pu6.ProfessionSubCode,
                RuleUtils.IsEmpty(pu6.SpecialMark1) ? BaseDTO.String_NullValue : pu6.SpecialMark1,
                RuleUtils.IsEmpty(pu6.SpecialMark2) ? BaseDTO.String_NullValue : pu6.SpecialMark2,
                pu6.ComplexDoctorCode,
                detail != null ? detail.ProfessionDetailCode : BaseDTO.Int_NullValue,
                detail != null ? detail.ProfessionDetailTypeCode : BaseDTO.Int_NullValue);
        }
    }
}
