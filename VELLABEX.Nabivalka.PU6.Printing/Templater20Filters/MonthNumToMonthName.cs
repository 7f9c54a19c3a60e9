/*
 * Maps a month number given as text to its Russian month name for templates, so that a value such
 * as "3" prints as "Март".
 */
using Templater20.Filters;

namespace VELLABEX.Nabivalka.PU6.Printing.Templater20Filters
{
    public class MonthNumToMonthName : ITemplaterFilter
    {
        /// <summary>
        /// Заменяет номер на месяц
        /// </summary>
        /// <param name="value">Номер</param>
        /// <returns>Месяц</returns>
        public string Filter(string value)
        {
            // Only the exact strings "1" to "12" match. "01", " 3", "13" or any other text, null
            // included, takes no case.
            switch(value)
            {
                case "1":
                    value = "Январь";
                    break;
                case "2":
                    value = "Февраль";
                    break;
                case "3":
                    value = "Март";
                    break;
                case "4":
                    value = "Апрель";
                    break;
                case "5":
                    value = "Май";
                    break;
                case "6":
                    value = "Июнь";
                    break;
                case "7":
                    value = "Июль";
                    break;
                case "8":
                    value = "Август";
                    break;
                case "9":
                    value = "Сентябрь";
                    break;
                case "10":
                    value = "Октябрь";
                    break;
                case "11":
                    value = "Ноябрь";
                    break;
                case "12":
                    value = "Декабрь";
                    break;
            }

            // Unmatched input comes back unchanged, so the filter never fails on bad values and
            // simply prints them as they are.
            return value;
        }
    }
}
