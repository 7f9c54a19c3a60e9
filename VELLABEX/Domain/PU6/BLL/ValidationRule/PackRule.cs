using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Правило проверки пачки форм ПУ-6 (без проверки самих форм).
    /// </summary>
    public abstract class PackRule
    {
        public abstract void Check(PackDTO pack, PU6ValidationContext context, List<RuleMessage> messages);
    }
}
