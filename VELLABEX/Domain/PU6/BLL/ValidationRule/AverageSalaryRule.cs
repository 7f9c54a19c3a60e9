using System.Collections.Generic;
using System.Globalization;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Выплаты, на которые начисляются взносы, за месяц не больше пятикратной средней заработной
    /// платы за этот месяц. Если средняя заработная плата за месяц неизвестна, справочник
    /// возвращает очень большое число и выплаты не ограничиваются.
    /// </summary>
    public class AverageSalaryRule : PU6Rule
    {
        private const decimal AverageSalaryMultiplier = 5;

        private const string PaymentSumExceedsLimitError = "Выплаты за {0:00}.{1} превышают пятикратную величину средней заработной платы ({2}).";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (pu6.Contributions == null || BaseDTO.IsNullValue(pu6.Year))
            {
                return;
            }

            foreach (ContributionDTO contribution in pu6.Contributions)
            {
                if (BaseDTO.IsNullValue(contribution.PaymentSum) || BaseDTO.IsNullValue(contribution.Month))
                {
                    continue;
                }

                decimal limit = context.AverageSalaryDB.GetAverageSalary(pu6.Year, contribution.Month) * AverageSalaryMultiplier;
                if (contribution.PaymentSum > limit)
                {
                    messages.Add(new RuleMessage(pu6, string.Format(PaymentSumExceedsLimitError, contribution.Month, pu6.Year,
                        limit.ToString("0.00", CultureInfo.InvariantCulture))));
                }
            }
        }
    }
}
