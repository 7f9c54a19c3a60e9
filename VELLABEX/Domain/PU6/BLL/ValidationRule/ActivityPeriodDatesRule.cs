/*
 * Checks the dates of every activity-period record of a form and adds one message per violation,
 * each starting with the prefix that RuleUtils.GetPeriodPrefix builds from the record's index. For
 * types that RuleUtils.IsRejectionType accepts, both dates must stay empty. Other types are
 * checked only if RuleUtils.IsQuarterType accepts them. For those types, the rule checks, in this
 * order: whether the dates are filled, whether they fall within the report bounds from RuleUtils,
 * whether the start comes after the end, and whether the record overlaps others through
 * IsCrossing. One record can therefore collect several messages.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Даты записей о стаже, как их проверяет редактор формы:
    /// в исходной и на назначение пенсии обе даты обязательны; в корректирующей одна запись может
    /// быть без обеих дат; в отменяющей и формах с задолженностью даты не заполняются. Заполненные даты
    /// лежат между 1 января года и концом квартала, начало не позже конца, периоды не пересекаются.
    /// </summary>
    public class ActivityPeriodDatesRule : PU6Rule
    {
        private const string EmptyStartDateInRejectionError = "Для типа формы отменяющая дата начала не заполняется.";
        private const string EmptyEndDateInRejectionError = "Для типа формы отменяющая дата окончания не заполняется.";
        private const string DateMustBeEmpty = "Данное поле должно быть пустым.";
        private const string DatesOutOfQuarterError = "Период деятельности выходит за границы текущего квартала.";
        private const string CrossingError = "Пересечение с другим периодом деятельности.";
        private const string StartDateGreaterThanEndDateError = "Начало периода позже конца периода.";
        private const string FillStartDateError = "Начало периода работы должно быть заполнено.";
        private const string FillEndDateError = "Окончание периода работы должно быть заполнено.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            for (int i = 0; i < periods.Count; i++)
            {
                ActivityPeriodDTO period = periods[i];
                string prefix = RuleUtils.GetPeriodPrefix(i);

                if (RuleUtils.IsRejectionType(pu6.PU6Type))
                {
                    if (!RuleUtils.IsEmpty(period.DateFrom))
                    {
                        // Only Cancel gets its own wording for each date. Other rejection types
                        // share the generic "field must be empty" text.
                        messages.Add(new RuleMessage(pu6, prefix + (pu6.PU6Type == PU6Type.Cancel ? EmptyStartDateInRejectionError : DateMustBeEmpty)));
                    }
                    if (!RuleUtils.IsEmpty(period.DateTo))
                    {
                        messages.Add(new RuleMessage(pu6, prefix + (pu6.PU6Type == PU6Type.Cancel ? EmptyEndDateInRejectionError : DateMustBeEmpty)));
                    }
                    // Rejection forms skip every later check, so a filled date there yields only
                    // these messages, never a bounds or crossing message.
                    continue;
                }

                // Types that are neither rejection nor quarter types get no date checks at all.
                if (!RuleUtils.IsQuarterType(pu6.PU6Type))
                {
                    continue;
                }

                bool hasFrom = !RuleUtils.IsEmpty(period.DateFrom);
                bool hasTo = !RuleUtils.IsEmpty(period.DateTo);

                // Корректирующая форма может содержать одну запись с обеими пустыми датами.
                bool bothRequired = pu6.PU6Type != PU6Type.Correct || periods.Count > 1;
                // Example: a Correct form with one record that has only DateTo filled.
                // bothRequired is false and hasTo is true, so only the start-date message is
                // added. With both dates empty, nothing is added. With two records, an empty date
                // is always reported.
                if (!hasFrom && (bothRequired || hasTo))
                {
                    messages.Add(new RuleMessage(pu6, prefix + FillStartDateError));
                }
                if (!hasTo && (bothRequired || hasFrom))
                {
                    messages.Add(new RuleMessage(pu6, prefix + FillEndDateError));
                }

                // The bounds depend only on the form, not on the record.
                DateTime start = RuleUtils.GetReportStartDate(pu6);
                DateTime end = RuleUtils.GetReportEndDate(pu6);
                // Each filled date is tested on its own, so a record with only DateFrom can still
                // be flagged. A single message covers both dates.
                if ((hasFrom && (period.DateFrom < start || period.DateFrom > end))
                    || (hasTo && (period.DateTo < start || period.DateTo > end)))
                {
                    messages.Add(new RuleMessage(pu6, prefix + DatesOutOfQuarterError));
                }

                // Order and overlap need both dates. Half-filled records were already reported
                // above.
                if (hasFrom && hasTo)
                {
                    if (period.DateFrom > period.DateTo)
                    {
                        messages.Add(new RuleMessage(pu6, prefix + StartDateGreaterThanEndDateError));
                    }
                    // Each record of an overlapping pair is tested separately against the full
                    // list.
                    if (IsCrossing(period, periods))
                    {
                        messages.Add(new RuleMessage(pu6, prefix + CrossingError));
                    }
                }
            }
        }

        /// <summary>
        /// Пересечение, если начало или конец периода попадает в другой период с обеими датами.
        /// Период, охватывающий другой целиком, отмечается при проверке внутреннего.
        /// </summary>
        private static bool IsCrossing(ActivityPeriodDTO period, List<ActivityPeriodDTO> periods)
        {
            foreach (ActivityPeriodDTO other in periods)
            {
                // Skips the record itself, plus other records missing either date, since those
                // have no range to fall into.
                if (other == period || RuleUtils.IsEmpty(other.DateFrom) || RuleUtils.IsEmpty(other.DateTo))
                {
                    continue;
                }
                // Both bounds are inclusive. Example: a period ending on day D and another
                // starting on day D cross; if the second starts on D+1, they do not.
                if ((period.DateFrom >= other.DateFrom && period.DateFrom <= other.DateTo)
                    || (period.DateTo >= other.DateFrom && period.DateTo <= other.DateTo))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
