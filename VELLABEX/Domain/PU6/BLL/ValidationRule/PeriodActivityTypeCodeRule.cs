/*
 * Collects the distinct activity type codes of the form and of its records, reporting each record
 * whose code is empty. Every pair of collected codes is then tested against
 * ActivityTypeCodes.DictionaryCompatibleActivities. The rule stops at the first incompatible pair,
 * so at most one compatibility message is added.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Код вида деятельности указан в каждой записи о стаже, и все коды формы (формы и записей)
    /// совместимы между собой по ActivityTypeCodes.DictionaryCompatibleActivities.
    /// </summary>
    public class PeriodActivityTypeCodeRule : PU6Rule
    {
        private const string FillActivityTypeCodeError = "Код вида деятельности должен быть заполнен.";
        private const string CompatibleActivityTypeCodeError = "В одной форме не могут одновременно содержаться данные коды вида деятельности.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            var codes = new List<string>();
            if (!RuleUtils.IsEmpty(pu6.ActivityTypeCode))
            {
                codes.Add(pu6.ActivityTypeCode);
            }

            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            for (int i = 0; i < periods.Count; i++)
            {
                string code = periods[i].ActivityTypeCode;
                if (RuleUtils.IsEmpty(code))
                {
                    messages.Add(new RuleMessage(pu6, RuleUtils.GetPeriodPrefix(i) + FillActivityTypeCodeError));
                }
                else if (!codes.Contains(code))
                {
                    codes.Add(code);
                }
            }

            // Example: codes A, B and C give the pairs A-B, A-C and B-C, tested in that order. The
            // first incompatible pair adds the message and ends the method.
            for (int i = 0; i < codes.Count; i++)
            {
                for (int j = i + 1; j < codes.Count; j++)
                {
                    if (!AreCompatible(codes[i], codes[j]))
                    {
                        messages.Add(new RuleMessage(pu6, CompatibleActivityTypeCodeError));
                        return;
                    }
                }
            }
        }

        private static bool AreCompatible(string code, string otherCode)
        {
            List<string> compatibleCodes;
            // The lookup runs one way only: the first code's list must contain the second. A code
            // with no dictionary entry is incompatible with any other code, and the order of the
            // codes decides which list is consulted.
            return ActivityTypeCodes.DictionaryCompatibleActivities.TryGetValue(code, out compatibleCodes)
                   && compatibleCodes.Contains(otherCode);
        }
    }
}
