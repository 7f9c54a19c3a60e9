using System.Text.RegularExpressions;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Страховой номер (идентификационный номер) - 14 символов: цифра, дата рождения ДДММГГ,
    /// буква кода области, три цифры порядкового номера, две буквы кода гражданства и
    /// контрольная цифра. Например, 3010185A001PB3.
    /// </summary>
    public static class EnsuranceNumberValidator
    {
        private const int EnsuranceNumberLength = 14;

        /// <summary>
        /// Веса разрядов при расчете контрольной цифры, повторяются по кругу.
        /// </summary>
        private static readonly int[] Weights = { 7, 3, 1 };

        private static readonly Regex SymbolsAndLengthRegex = new Regex("^[0-9A-Z]{14}$");

        private static readonly Regex FormatRegex = new Regex("^[0-9]{7}[A-Z][0-9]{3}[A-Z]{2}[0-9]$");

        /// <summary>
        /// 14 символов, только латинские заглавные буквы и цифры.
        /// </summary>
        public static bool AreValidSymbolsAndLength(string ensuranceNumber)
        {
            return ensuranceNumber != null && SymbolsAndLengthRegex.IsMatch(ensuranceNumber);
        }

        /// <summary>
        /// Проверка контрольной цифры. Цифра весит свое значение, буква - 10 для A ... 35 для Z;
        /// сумма произведений первых 13 символов на веса 7, 3, 1 по модулю 10 равна последней цифре.
        /// </summary>
        public static bool Check(string ensuranceNumber)
        {
            if (!AreValidSymbolsAndLength(ensuranceNumber))
            {
                return false;
            }

            char last = ensuranceNumber[EnsuranceNumberLength - 1];
            if (!char.IsDigit(last))
            {
                return false;
            }

            int sum = 0;
            for (int i = 0; i < EnsuranceNumberLength - 1; i++)
            {
                sum += GetSymbolValue(ensuranceNumber[i]) * Weights[i % Weights.Length];
            }
            return sum % 10 == last - '0';
        }

        /// <summary>
        /// Полная проверка формата: расположение цифр и букв и контрольная цифра.
        /// </summary>
        public static bool Check2(string ensuranceNumber)
        {
            return ensuranceNumber != null && FormatRegex.IsMatch(ensuranceNumber) && Check(ensuranceNumber);
        }

        private static int GetSymbolValue(char symbol)
        {
            return char.IsDigit(symbol) ? symbol - '0' : symbol - 'A' + 10;
        }
    }
}
