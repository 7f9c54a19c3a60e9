using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Телефон в форме обязателен и должен быть в допустимом формате.
    /// </summary>
    public class PhoneRule : PU6Rule
    {
        private const string PhoneInvalidError = "Неверный формат номера телефона.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (!PhoneNumberValidator.Check(pu6.Phone))
            {
                messages.Add(new RuleMessage(pu6, PhoneInvalidError));
            }
        }
    }
}
