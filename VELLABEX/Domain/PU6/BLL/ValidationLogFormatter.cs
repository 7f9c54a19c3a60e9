using System.Collections.Generic;
using System.Text;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Текст сообщений проверки: по каждой форме (пачке) заголовок и сообщения, по одному в строке.
    /// </summary>
    public static class ValidationLogFormatter
    {
        /// <summary>
        /// Все сообщения проверки, сгруппированные по формам в порядке их проверки; группы
        /// разделены пустой строкой.
        /// </summary>
        public static string GetSimpleText(PU6Validator validator)
        {
            var sb = new StringBuilder();
            foreach (List<RuleMessage> group in GroupByPU6(validator.ErrorMessages))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                FormatPU6(sb, group);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Текст для проверки одной формы.
        /// </summary>
        public static string GetErrorTextForOnePU6(PU6Validator validator)
        {
            var sb = new StringBuilder();
            FormatPU6(sb, validator.ErrorMessages);
            return sb.ToString();
        }

        /// <summary>
        /// Добавляет заголовок формы (или пачки) первого сообщения и все сообщения. Пустой список
        /// ничего не добавляет.
        /// </summary>
        public static void FormatPU6(StringBuilder sb, List<RuleMessage> messages)
        {
            if (messages == null || messages.Count == 0)
            {
                return;
            }

            sb.AppendLine(GetHeader(messages[0]));
            foreach (RuleMessage message in messages)
            {
                sb.Append("  - ").AppendLine(message.Text);
            }
        }

        private static string GetHeader(RuleMessage message)
        {
            if (message.Pack != null)
            {
                return string.Format("Пачка № {0}:", message.Pack.PackNum);
            }

            PU6DTO pu6 = message.PU6;
            var header = new StringBuilder("Форма ПУ-6");
            foreach (string part in new[] { pu6.EnsuranceNum, pu6.LName, pu6.FName, pu6.MName })
            {
                if (!string.IsNullOrEmpty(part))
                {
                    header.Append(" ").Append(part);
                }
            }
            return header.Append(":").ToString();
        }

        /// <summary>
        /// Сообщения одной формы (одной пачки) идут в одну группу; группы - в порядке первых
        /// сообщений.
        /// </summary>
        private static List<List<RuleMessage>> GroupByPU6(List<RuleMessage> messages)
        {
            var groups = new List<List<RuleMessage>>();
            foreach (RuleMessage message in messages)
            {
                List<RuleMessage> group = groups.Find(g => IsSameOwner(g[0], message));
                if (group == null)
                {
                    group = new List<RuleMessage>();
                    groups.Add(group);
                }
                group.Add(message);
            }
            return groups;
        }

        private static bool IsSameOwner(RuleMessage message, RuleMessage other)
        {
            return message.Pack != null || other.Pack != null
                ? ReferenceEquals(message.Pack, other.Pack)
                : ReferenceEquals(message.PU6, other.PU6);
        }
    }
}
