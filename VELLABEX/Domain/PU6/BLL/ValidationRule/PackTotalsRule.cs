/*
 * Compares the pack's declared form count and three totals with values recomputed from
 * pack.PU6Forms, adding a pack-level message for each mismatch. A null form list counts as empty.
 * In that case every recomputed total is BaseDTO's decimal null marker, so the pack fields must
 * hold that marker to match.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Количество форм и итоговые суммы пачки совпадают с формами пачки. Итог считается так же,
    /// как при формировании пачки: если ни в одной форме сумма не заполнена, итог пустой.
    /// </summary>
    public class PackTotalsRule : PackRule
    {
        private const string PU6CountError = "Количество форм в пачке ({0}) не совпадает с количеством форм, указанным в пачке ({1}).";
        private const string PaymentSumError = "Сумма выплат пачки не совпадает с суммой выплат форм пачки.";
        private const string ContributionSumError = "Сумма начисленных взносов пачки не совпадает с суммой начисленных взносов форм пачки.";
        private const string ContributionError = "Сумма уплаченных взносов пачки не совпадает с суммой уплаченных взносов форм пачки.";

        public override void Check(PackDTO pack, PU6ValidationContext context, List<RuleMessage> messages)
        {
            List<PU6DTO> forms = pack.PU6Forms ?? new List<PU6DTO>();

            if (pack.PU6Count != forms.Count)
            {
                // The message shows the actual count first and the declared count second.
                messages.Add(new RuleMessage(pack, string.Format(PU6CountError, forms.Count, pack.PU6Count)));
            }
            if (pack.PaymentSum != GetTotal(forms, pu6 => pu6.PaymentSum))
            {
                messages.Add(new RuleMessage(pack, PaymentSumError));
            }
            if (pack.ContributionSum != GetTotal(forms, pu6 => pu6.ContributionSum))
            {
                messages.Add(new RuleMessage(pack, ContributionSumError));
            }
            if (pack.Contribution != GetTotal(forms, pu6 => pu6.Contribution))
            {
                messages.Add(new RuleMessage(pack, ContributionError));
            }
        }

        /// <summary>
        /// Example: sums of 100, a null marker and 50. The total starts as the null marker, becomes
        /// 0 + 100 = 100, skips the null and ends at 150. If every sum is null or there are no
        /// forms, Decimal_NullValue is returned.
        /// </summary>
        private static decimal GetTotal(List<PU6DTO> forms, Func<PU6DTO, decimal> getSum)
        {
            decimal total = BaseDTO.Decimal_NullValue;
            foreach (PU6DTO pu6 in forms)
            {
                decimal sum = getSum(pu6);
                if (!BaseDTO.IsNullValue(sum))
                {
                    // The null marker is swapped for zero only when the first filled sum arrives,
                    // so the marker never enters the arithmetic.
                    total = (BaseDTO.IsNullValue(total) ? 0 : total) + sum;
                }
            }
            return total;
        }
    }
}
