using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Правило проверки формы ПУ-6. Каждое нарушение добавляется в messages.
    /// </summary>
    public abstract class PU6Rule
    {
        public abstract void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages);
    }
}
