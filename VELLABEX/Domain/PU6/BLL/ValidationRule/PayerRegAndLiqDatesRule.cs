/*
 * For each activity-period record, compares the start date with the payer's registration date and
 * the end date with the liquidation date. Both dates are read from pu6.Payer through RuleUtils. A
 * missing payer skips the form, and a missing date turns off just its own comparison. Unlike the
 * pack rule, this checks the records' actual dates rather than the quarter, and it ignores the
 * form type.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Записи о стаже не начинаются раньше регистрации плательщика и не заканчиваются позже даты
    /// решения о его ликвидации. Входит в набор правил, только если у плательщика проверка этих дат
    /// включена.
    /// </summary>
    public class PayerRegAndLiqDatesRule : PU6Rule
    {
        private const string BeforeRegistrationError = "период работы начинается раньше даты регистрации плательщика ({0}).";
        private const string AfterLiquidationError = "период работы заканчивается позже даты решения о ликвидации плательщика ({0}).";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (pu6.Payer == null)
            {
                return;
            }

            // Read once per form and reused for every record.
            DateTime? registrationDate = RuleUtils.GetRegistrationDate(pu6.Payer);
            DateTime? liquidationDate = RuleUtils.GetLiquidationDate(pu6.Payer);

            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            for (int i = 0; i < periods.Count; i++)
            {
                ActivityPeriodDTO period = periods[i];
                // The comparisons are strict: a record may start on the registration day or end on
                // the liquidation day. Empty dates are skipped here.
                if (registrationDate != null && !RuleUtils.IsEmpty(period.DateFrom) && period.DateFrom < registrationDate)
                {
                    // The two checks are independent, so one record can receive both messages.
                    messages.Add(new RuleMessage(pu6, RuleUtils.GetPeriodPrefix(i)
                        + string.Format(BeforeRegistrationError, RuleUtils.ToDateString(registrationDate.Value))));
                }
                if (liquidationDate != null && !RuleUtils.IsEmpty(period.DateTo) && period.DateTo > liquidationDate)
                {
                    messages.Add(new RuleMessage(pu6, RuleUtils.GetPeriodPrefix(i)
                        + string.Format(AfterLiquidationError, RuleUtils.ToDateString(liquidationDate.Value))));
                }
            }
        }
    }
}
