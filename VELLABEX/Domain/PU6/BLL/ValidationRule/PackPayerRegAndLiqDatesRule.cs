/*
 * Builds the calendar quarter of a pack from its year and quarter number and compares it with the
 * payer's registration and liquidation dates from RuleUtils. The messages are attached to the pack
 * itself, not to its forms.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Квартал пачки не лежит целиком до регистрации плательщика или после даты решения о его
    /// ликвидации. Входит в набор правил, только если у плательщика проверка этих дат включена.
    /// </summary>
    public class PackPayerRegAndLiqDatesRule : PackRule
    {
        private const string BeforeRegistrationError = "Отчетный квартал пачки заканчивается раньше даты регистрации плательщика ({0}).";
        private const string AfterLiquidationError = "Отчетный квартал пачки начинается позже даты решения о ликвидации плательщика ({0}).";

        public override void Check(PackDTO pack, PU6ValidationContext context, List<RuleMessage> messages)
        {
            // Packs without a payer, or with a nonpositive year or quarter, are skipped.
            if (pack.Payer == null || pack.Year <= 0 || pack.Quarter <= 0)
            {
                return;
            }

            // Example: quarter 3 starts 6 months after January 1, which is July 1. Its end is
            // three months later minus one day, which is September 30.
            DateTime quarterStart = new DateTime(pack.Year, 1, 1).AddMonths(3 * (pack.Quarter - 1));
            DateTime quarterEnd = quarterStart.AddMonths(3).AddDays(-1);

            DateTime? registrationDate = RuleUtils.GetRegistrationDate(pack.Payer);
            // The comparison is strict, so a registration on the quarter's last day passes.
            if (registrationDate != null && quarterEnd < registrationDate)
            {
                messages.Add(new RuleMessage(pack, string.Format(BeforeRegistrationError, RuleUtils.ToDateString(registrationDate.Value))));
            }

            DateTime? liquidationDate = RuleUtils.GetLiquidationDate(pack.Payer);
            // A liquidation on the quarter's first day still passes; only a quarter that starts
            // after it is flagged.
            if (liquidationDate != null && quarterStart > liquidationDate)
            {
                messages.Add(new RuleMessage(pack, string.Format(AfterLiquidationError, RuleUtils.ToDateString(liquidationDate.Value))));
            }
        }
    }
}
