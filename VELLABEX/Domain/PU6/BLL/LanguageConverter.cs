using System.Text;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Приводит реквизиты ЗЛ к одному алфавиту: страховой номер - к латинице, ФИО - к кириллице.
    /// Буквы, одинаково выглядящие в обоих алфавитах, заменяются парной буквой; строка переводится
    /// в верхний регистр. Если встречается буква другого алфавита без пары, возвращается null.
    /// </summary>
    public static class LanguageConverter
    {
        private const string CyrillicLetters = "АВЕКМНОРСТХУІ";
        private const string LatinLetters = "ABEKMHOPCTXYI";

        /// <summary>
        /// Example: "3010185А001РВ3" typed with Cyrillic А, Р, В gives "3010185A001PB3".
        /// </summary>
        public static string GetLatinString(string value)
        {
            if (value == null)
            {
                return null;
            }

            var result = new StringBuilder(value.Length);
            foreach (char c in value.ToUpperInvariant())
            {
                if (IsCyrillic(c))
                {
                    int index = CyrillicLetters.IndexOf(c);
                    if (index < 0)
                    {
                        return null;
                    }
                    result.Append(LatinLetters[index]);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Example: "иBaнoв" gives "ИВАНОВ"; "Smith" gives null, because S has no Cyrillic pair.
        /// </summary>
        public static string GetCyrillicString(string value)
        {
            if (value == null)
            {
                return null;
            }

            var result = new StringBuilder(value.Length);
            foreach (char c in value.ToUpperInvariant())
            {
                if (c >= 'A' && c <= 'Z')
                {
                    int index = LatinLetters.IndexOf(c);
                    // Латинская I не имеет пары в русском алфавите.
                    if (index < 0 || c == 'I')
                    {
                        return null;
                    }
                    result.Append(CyrillicLetters[index]);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns a new person with the number in Latin and the names in Cyrillic, or null when
        /// the number, the last name, the first name or a non-empty middle name cannot be converted.
        /// </summary>
        public static PersonDTO GetPersonInNormalAlphabet(PersonDTO person)
        {
            if (person == null)
            {
                return null;
            }

            string ensuranceNumber = GetLatinString(person.EnsuranceNumber);
            string lastName = GetCyrillicString(person.LastName);
            string firstName = GetCyrillicString(person.FirstName);
            string middleName = GetCyrillicString(person.MiddleName);

            if (ensuranceNumber == null || lastName == null || firstName == null
                || (middleName == null && !string.IsNullOrEmpty(person.MiddleName)))
            {
                return null;
            }

            return new PersonDTO
            {
                PersonId = person.PersonId,
                EnsuranceNumber = ensuranceNumber,
                LastName = lastName,
                FirstName = firstName,
                MiddleName = middleName
            };
        }

        private static bool IsCyrillic(char c)
        {
            return c >= '\u0400' && c <= '\u04FF';
        }
    }
}
