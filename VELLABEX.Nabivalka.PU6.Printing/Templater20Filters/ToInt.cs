using System;
using Templater20.Filters;

namespace VELLABEX.Nabivalka.PU6.Printing.Templater20Filters
{
    /// <summary>
    /// Prints an integer, with int.MinValue treated as no value and printed blank.
    /// </summary>
    class ToInt : ITemplaterFilter
    {
        /// <summary>
        /// Конвертер в целые числа
        /// </summary>
        /// <param name="value">Значение для конвертации</param>
        /// <returns>Строковое представление целого числа</returns>
        public string Filter(string value)
        {
            // Convert.ToInt32 returns 0 for null, and throws on text that is not a number.
            int res = Convert.ToInt32(value);
            if (res != int.MinValue)
            {
                return res.ToString();
            }
            else
            {
                return "&nbsp";
            }
        }
    }
}
