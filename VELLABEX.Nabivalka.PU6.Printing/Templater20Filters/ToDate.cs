/*
 * Shortens a date-with-time string to a short date for printing, and leaves text it cannot parse
 * as it was.
 */
using System;
using Templater20.Filters;

namespace VELLABEX.Nabivalka.PU6.Printing.Templater20Filters
{
    public class ToDate : ITemplaterFilter
    {
        /// <summary>
        /// Конвертер из строки даты со временем в краткий формат даты
        /// </summary>
        /// <param name="value">Значение для конвертации</param>
        /// <returns></returns>
        public string Filter(string value)
        {
            var result = value;
            DateTime date;
            // The text needs day, month, four-digit year and seconds, and the hour may have one or
            // two digits.
            if (DateTime.TryParseExact(value, new string[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy HH:mm:ss" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                // DateTime.MinValue and this one exact string both print as the text &nbsp instead
                // of a date.
                if (date == DateTime.MinValue || value == "01.01.1900 0:00:00")
                {
                    result = "&nbsp";
                }
                else
                {
                    result = date.ToShortDateString();
                }
            }

            return result;
        }
    }
}
