/*
 * Checks a form's activity type code and tariff against the reference and stops at the first
 * failure, in this order: empty code, a code with no reference rows, a missing tariff, then no row
 * that matches the tariff and is valid in the form's year. Each failure adds exactly one message.
 */
using System.Collections.Generic;
using System.Globalization;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Код вида деятельности формы есть в справочнике, а тариф формы - один из тарифов этого кода,
    /// действующих в году формы.
    /// </summary>
    public class ActivityTypeCodeRule : PU6Rule
    {
        private const string FillActivityTypeCodeError = "Код вида деятельности должен быть заполнен.";
        private const string UnknownActivityTypeCodeError = "Код вида деятельности {0} отсутствует в справочнике.";
        private const string FillTariffError = "Тариф должен быть заполнен.";
        /// <summary>
        /// Arguments: {0} is the tariff in invariant format, {1} is the code, {2} is the form's
        /// year.
        /// </summary>
        private const string InvalidTariffError = "Тариф {0} не соответствует коду вида деятельности {1} в {2} году.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (RuleUtils.IsEmpty(pu6.ActivityTypeCode))
            {
                messages.Add(new RuleMessage(pu6, FillActivityTypeCodeError));
                return;
            }

            // Returns every tariff row for the code, so an empty list means the code is unknown.
            List<ActivityTypeCodeDTO> activityTypeCodes = context.ActivityTypeCodeDB.GetActivityTypeCodes(pu6.ActivityTypeCode);
            if (activityTypeCodes.Count == 0)
            {
                messages.Add(new RuleMessage(pu6, string.Format(UnknownActivityTypeCodeError, pu6.ActivityTypeCode)));
                return;
            }

            if (BaseDTO.IsNullValue(pu6.Tariff))
            {
                messages.Add(new RuleMessage(pu6, FillTariffError));
                return;
            }

            // Тариф действует в году, если год формы лежит между годами начала и окончания тарифа;
            // тариф без даты окончания действует бессрочно.
            if (!activityTypeCodes.Exists(code => code.Tariff == pu6.Tariff && code.BeginDate.Year <= pu6.Year
                                                  && (RuleUtils.IsEmpty(code.RecExpireDate) || code.RecExpireDate.Year >= pu6.Year)))
            {
                // Example: a row matching the tariff begins in 2018 and expires in 2020, and the
                // form year is 2021. The row fails because 2020 < 2021, so this message is added.
                messages.Add(new RuleMessage(pu6, string.Format(InvalidTariffError,
                    pu6.Tariff.ToString(CultureInfo.InvariantCulture), pu6.ActivityTypeCode, pu6.Year)));
            }
        }
    }
}
