/*
 * Hands the whole check to EnsuranceNumberValidator.Check2 and adds one format message when it
 * returns false. The context is not used.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Формат страхового номера и его контрольная цифра.
    /// </summary>
    public class EnsuranceNumberRule : PU6Rule
    {
        private const string InvalidFormatError = "Неверный формат страхового номера.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (!EnsuranceNumberValidator.Check2(pu6.EnsuranceNum))
            {
                messages.Add(new RuleMessage(pu6, InvalidFormatError));
            }
        }
    }
}
