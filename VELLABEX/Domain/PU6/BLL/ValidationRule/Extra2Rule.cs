/*
 * Finds the extra-indicator kind for the form's activity type code in
 * ActivityTypeCodes.DictionaryRuleForExtra2, then checks indicators 2.1 and 2.2 of every
 * activity-period record by that kind. Cancel forms, forms without a code, types that are neither
 * quarter nor rejection types, and codes missing from the dictionary produce no messages. The
 * Simple and FullTime kinds are checked only for quarter types, while Passenger is checked for
 * both. Each message combines the error text with an input hint after the record prefix.
 */
using System.Collections.Generic;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Дополнительные показатели 2.1 и 2.2 записей о стаже по виду показателей кода вида
    /// деятельности формы (ActivityTypeCodes.DictionaryRuleForExtra2). Часы и количество дней
    /// обязательны в исходной, корректирующей и на назначение пенсии; вид маршрута - во всех
    /// типах, кроме отменяющей.
    /// </summary>
    public class Extra2Rule : PU6Rule
    {
        /// <summary>
        /// Upper bounds passed to IsInRange: MaxExtra1 limits indicator 2.1 for both the Simple and
        /// FullTime kinds, and MaxExtra2 limits the minutes in 2.2.
        /// </summary>
        private const int MaxExtra1 = 999;
        private const int MaxExtra2 = 59;

        private const string FillExtra1Error = "Дополнительный показатель 2.1 должен быть заполнен.";
        private const string FillExtra2Error = "Дополнительный показатель 2.2 должен быть заполнен.";
        private const string InvalidExtra1Error = "Недопустимое значение дополнительного показателя 2.1.";
        private const string FillExtra1Hour = "Необходимо ввести количество часов(не более 999).";
        private const string FillExtra1Day = "Необходимо ввести количество дней.";
        private const string FillExtra1Route = "Необходимо ввести 1 или 2(1 - городской маршрут, 2 - пригородный маршрут).";
        private const string FillExtra2Minute = "Необходимо ввести количество минут от 0 до 59.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (pu6.PU6Type == PU6Type.Cancel || RuleUtils.IsEmpty(pu6.ActivityTypeCode))
            {
                return;
            }
            // Rejection types other than Cancel continue past here, but in the loop only the
            // Passenger route check applies to them.
            if (!RuleUtils.IsQuarterType(pu6.PU6Type) && !RuleUtils.IsRejectionType(pu6.PU6Type))
            {
                return;
            }

            byte extra2Type;
            // A code with no entry has no extra indicators to check.
            if (!ActivityTypeCodes.DictionaryRuleForExtra2.TryGetValue(pu6.ActivityTypeCode, out extra2Type))
            {
                return;
            }

            bool isQuarterType = RuleUtils.IsQuarterType(pu6.PU6Type);
            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            for (int i = 0; i < periods.Count; i++)
            {
                ActivityPeriodDTO period = periods[i];
                string prefix = RuleUtils.GetPeriodPrefix(i);
                // The dictionary's byte value is cast to Extra2Type. A value that matches none of
                // the three cases adds nothing.
                switch ((Extra2Type)extra2Type)
                {
                    case Extra2Type.Simple:
                        if (isQuarterType && !IsInRange(period.Extra1, MaxExtra1))
                        {
                            messages.Add(new RuleMessage(pu6, prefix + FillExtra1Error + " " + FillExtra1Day));
                        }
                        break;
                    case Extra2Type.FullTime:
                        if (isQuarterType && !IsInRange(period.Extra1, MaxExtra1))
                        {
                            messages.Add(new RuleMessage(pu6, prefix + FillExtra1Error + " " + FillExtra1Hour));
                        }
                        if (isQuarterType && !IsInRange(period.Extra2, MaxExtra2))
                        {
                            messages.Add(new RuleMessage(pu6, prefix + FillExtra2Error + " " + FillExtra2Minute));
                        }
                        break;
                    case Extra2Type.Passenger:
                        // The route must be exactly 1 or 2. A null marker or any other number
                        // fails, whatever the form type.
                        if (period.Extra1 != 1 && period.Extra1 != 2)
                        {
                            messages.Add(new RuleMessage(pu6, prefix + InvalidExtra1Error + " " + FillExtra1Route));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Редактор записи о стаже принимает значения от 0 до максимума, прочие - как незаполненные.
        /// </summary>
        private static bool IsInRange(int value, int max)
        {
            // Example: with max 59, the value 60 fails and gets the minutes hint; 0 and 59 pass.
            // Negative values and the BaseDTO null marker count as unfilled.
            return !BaseDTO.IsNullValue(value) && value >= 0 && value <= max;
        }
    }
}
