/*
 * Checks only whether the form's total paid amount, pu6.Contribution, is set, using
 * BaseDTO.IsNullValue as the emptiness test. The expected state is decided by the form type alone.
 */
using System.Collections.Generic;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Итого уплачено: в отменяющей форме пустое, в остальных типах заполнено.
    /// </summary>
    public class ContributionRule : PU6Rule
    {
        private const string ContributionEmptyError = "Итого уплачено должно быть пустым.";
        private const string ContributionFillError = "Итого уплачено должно быть заполнено.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            switch (pu6.PU6Type)
            {
                case PU6Type.Cancel:
                    if (!BaseDTO.IsNullValue(pu6.Contribution))
                    {
                        messages.Add(new RuleMessage(pu6, ContributionEmptyError));
                    }
                    break;
                // PU6Type values not listed in either branch fall through the switch without a
                // message, so the field goes unchecked for them.
                case PU6Type.Initial:
                case PU6Type.Correct:
                case PU6Type.Appointment:
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    if (BaseDTO.IsNullValue(pu6.Contribution))
                    {
                        messages.Add(new RuleMessage(pu6, ContributionFillError));
                    }
                    break;
            }
        }
    }
}
