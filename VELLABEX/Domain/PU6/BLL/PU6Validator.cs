using System.Collections.Generic;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.BLL.ValidationRuleSet;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Проверяет формы ПУ-6 и пачки по набору правил. Сообщения всех проверок накапливаются в
    /// ErrorMessages в порядке проверок.
    /// </summary>
    public class PU6Validator
    {
        private readonly PU6ValidationContext context;
        private readonly RuleSetNabivalka ruleSet;

        public PU6Validator(PU6ValidationContext context, RuleSetNabivalka ruleSet)
        {
            this.context = context;
            this.ruleSet = ruleSet;
            ErrorMessages = new List<RuleMessage>();
        }

        public List<RuleMessage> ErrorMessages { get; private set; }

        /// <summary>
        /// Проверяет форму. Возвращает true, если правила не нашли в ней ошибок.
        /// </summary>
        public bool Check(PU6DTO pu6)
        {
            var messages = new List<RuleMessage>();
            foreach (PU6Rule rule in ruleSet.PU6Rules)
            {
                rule.Check(pu6, context, messages);
            }
            ErrorMessages.AddRange(messages);
            return messages.Count == 0;
        }

        /// <summary>
        /// Проверяет данные самой пачки; формы пачки проверяются отдельно, через Check.
        /// </summary>
        public bool CheckOnlyPackWithoutPU6Forms(PackDTO pack)
        {
            var messages = new List<RuleMessage>();
            foreach (PackRule rule in ruleSet.PackRules)
            {
                rule.Check(pack, context, messages);
            }
            ErrorMessages.AddRange(messages);
            return messages.Count == 0;
        }
    }
}
