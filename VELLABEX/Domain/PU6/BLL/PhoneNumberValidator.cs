using System.Linq;
using System.Text.RegularExpressions;

namespace VELLABEX.Domain.PU6.BLL
{
    public static class PhoneNumberValidator
    {
        private const int MinDigitsCount = 5;

        /// <summary>
        /// Международный номер +375 XX XXX XX XX содержит 12 цифр.
        /// </summary>
        private const int MaxDigitsCount = 12;

        private static readonly Regex PhoneRegex = new Regex(@"^\+?[0-9 ()\-]+$");

        /// <summary>
        /// Цифры с пробелами, скобками и дефисами, в начале может стоять "+", от 5 до 12 цифр.
        /// Например, "8 (017) 222-33-44" или "+375172223344".
        /// </summary>
        public static bool Check(string phone)
        {
            if (phone == null || !PhoneRegex.IsMatch(phone))
            {
                return false;
            }

            int digitsCount = phone.Count(char.IsDigit);
            return digitsCount >= MinDigitsCount && digitsCount <= MaxDigitsCount;
        }
    }
}
