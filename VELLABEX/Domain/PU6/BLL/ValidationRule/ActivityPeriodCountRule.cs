using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// В отменяющей форме и в формах с задолженностью ровно одна запись о стаже; в остальных типах -
    /// любое количество.
    /// </summary>
    public class ActivityPeriodCountRule : PU6Rule
    {
        private const string ActivityPeriodCountInRejectionError = "В отменяющей форме может быть только одна запись о стаже.";
        private const string ActivityPeriodCountInDebtError = "В данном типе формы может быть только одна запись о стаже.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (!RuleUtils.IsRejectionType(pu6.PU6Type) || RuleUtils.GetActivityPeriods(pu6).Count == 1)
            {
                return;
            }

            messages.Add(new RuleMessage(pu6, pu6.PU6Type == PU6Type.Cancel
                ? ActivityPeriodCountInRejectionError
                : ActivityPeriodCountInDebtError));
        }
    }
}
