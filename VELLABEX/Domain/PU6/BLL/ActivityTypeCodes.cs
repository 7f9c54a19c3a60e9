using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Правила по кодам вида деятельности. Словари общие для всех пользователей и не изменяются.
    /// </summary>
    public static class ActivityTypeCodes
    {
        /// <summary>
        /// Вид дополнительных показателей 2.1 и 2.2 (значение Extra2Type) по коду вида деятельности.
        /// Кодов, которых нет в словаре, показатели не касаются (Extra2Type.None).
        /// Летному составу, бортоператорам, бортпроводникам, водолазам и инспекторам
        /// указываются часы и минуты.
        /// </summary>
        public static readonly Dictionary<string, byte> DictionaryRuleForExtra2 = new Dictionary<string, byte>
        {
            { "ЛЕТСОСТ144", (byte)Extra2Type.FullTime },
            { "ЛЕТСОСТ240", (byte)Extra2Type.FullTime },
            { "БОРТОПЕР20", (byte)Extra2Type.FullTime },
            { "БОРТОПЕР12", (byte)Extra2Type.FullTime },
            { "ВОДОЛАЗ", (byte)Extra2Type.FullTime },
            { "БОРТПРОВ", (byte)Extra2Type.FullTime },
            { "ИНСПЕКТИР", (byte)Extra2Type.FullTime }
        };

        /// <summary>
        /// Код формы (ключ) и коды, которые можно выбрать для записей о стаже такой формы.
        /// Код, которого нет среди ключей, выбирается только сам.
        /// </summary>
        public static readonly Dictionary<string, List<string>> DictionaryRuleForChooseActivity = new Dictionary<string, List<string>>
        {
            { "ЛЕТСОСТ240", new List<string> { "ЛЕТСОСТ240", "ЛЕТСОСТ144" } }
        };

        /// <summary>
        /// Код и другие коды, с которыми он может содержаться в одной форме: коды одной группы
        /// DictionaryRuleForChooseActivity совместимы между собой.
        /// </summary>
        public static readonly Dictionary<string, List<string>> DictionaryCompatibleActivities = GetCompatibleActivities();

        private static Dictionary<string, List<string>> GetCompatibleActivities()
        {
            var compatibleActivities = new Dictionary<string, List<string>>();
            foreach (List<string> group in DictionaryRuleForChooseActivity.Values)
            {
                foreach (string code in group)
                {
                    List<string> compatibleCodes;
                    if (!compatibleActivities.TryGetValue(code, out compatibleCodes))
                    {
                        compatibleCodes = new List<string>();
                        compatibleActivities.Add(code, compatibleCodes);
                    }
                    foreach (string other in group)
                    {
                        if (other != code && !compatibleCodes.Contains(other))
                        {
                            compatibleCodes.Add(other);
                        }
                    }
                }
            }
            return compatibleActivities;
        }
    }
}
