using Templater20.Filters;

namespace VELLABEX.Nabivalka.PU6.Printing.Templater20Filters
{
    /// <summary>
    /// Prints X for the type codes that have sums on the cover sheet (1, 5, 2, 7, 4 and 6). Every
    /// other value, type 3 included, gives a blank.
    /// </summary>
    public class ToPU6Type : ITemplaterFilter
    {
        /// <summary>
        /// Конвертер для формирования типа формы
        /// </summary>
        /// <param name="value">Тип формы</param>
        /// <returns>Символ X или пробел</returns>
        public string Filter(string value)
        {
            string res = "&nbsp";

            if (value == "1" || value == "5")
            {
                res = "X";
            }
            if (value == "2" || value == "7")
            {
                res = "X";
            }
            if (value == "4" || value == "6")
            {
                res = "X";
            }

            return res;
        }
    }
}
