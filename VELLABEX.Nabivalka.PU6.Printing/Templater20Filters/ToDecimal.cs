using System;
using Templater20.Filters;

namespace VELLABEX.Nabivalka.PU6.Printing.Templater20Filters
{
    /// <summary>
    /// Formats an amount with the ru-RU culture as grouped digits and two decimals, for example
    /// "1234.5" becomes "1 234,50".
    /// </summary>
    public class ToDecimal : ITemplaterFilter
    {
        /// <summary>
        /// Конвертер в десятичные числа
        /// </summary>
        /// <param name="value">Значение для конвертации</param>
        /// <returns>Строковое представление десятичного числа в формате 9 999 999,99</returns>
        public string Filter(string value)
        {
            // Dots are turned into commas before the parse, so this relies on the current culture
            // accepting a comma as the decimal separator. Input that cannot be parsed makes the
            // conversion throw.
            decimal res = Convert.ToDecimal(value.Replace(".", ","));
            // decimal.MinValue is treated as no amount and printed blank.
            if (res != decimal.MinValue)
            {
                return res.ToString("N2", System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU"));
            }
            else
            {
                return "&nbsp";
            }
        }
    }
}
