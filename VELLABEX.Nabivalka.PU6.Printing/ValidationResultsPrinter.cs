/*
 * Builds an HTML report of PU-6 form validation results. Each ValidationResultPrintRow carries an
 * insurance number, a surname with initials and error text. Print puts the rows and three counts
 * into a ViewBag, renders the middle template with the Templater20 Engine, and wraps the result in
 * fixed opening and closing HTML.
 */
using System.Collections.Generic;
using Templater20;

namespace VELLABEX.Nabivalka.PU6.Printing
{
    /// <summary>
    /// Values are set only in the constructor, since the setters are private. The template then
    /// reads them as row.EnsuranceNum, row.PersonName and row.ErrorText.
    /// </summary>
    public class ValidationResultPrintRow
    {
        public string EnsuranceNum { get; private set; }
        public string PersonName { get; private set; }
        public string ErrorText { get; private set; }

        public ValidationResultPrintRow(string ensuranceNum, string lastName, string firstName, string middleName, string errorText)
        {
            EnsuranceNum = ensuranceNum;
            PersonName = CombinePersonName(lastName, firstName, middleName);
            ErrorText = errorText;
        }
        
        /// <summary>
        /// Builds a surname plus initials: lastName "Ab", firstName "Cd" and middleName "Ef" give
        /// "Ab C.E.". An empty first or middle name drops its initial. Neither may be null, since
        /// its Length is read.
        /// </summary>
        private string CombinePersonName(string lastName, string firstName, string middleName)
        {
            var personName = lastName;
            if (firstName.Length > 0)
            {
                personName += " " +firstName.Substring(0, 1) + ".";
            }
            if (middleName.Length > 0)
            {
                personName += middleName.Substring(0, 1) + ".";
            }
            return personName;
        }
    }

    public class ValidationResultsPrinter
    {
        private string _header = @"
<!DOCTYPE html>
                <html>
                <style type='text/css'>
                    body {font-family: 'Times New Roman', Times, serif; font-size: 12px}                    
                    .header { font-weight: bold; } 

                    table { border-collapse: collapse; }
                    table.border, th.border, td.border { border: 1px solid black; }
                    td { padding-left: 5px; padding-right: 5px; }

                    .table_header { border: 1px solid black; text-align: center; width: 595px;}
                    .align-left { text-align: left; }
                </style>
                <head>
                    <title></title>
                </head>            
                <body>
            <br>
";

        private string _template = @"
<div>    
    <div class='header'><b>Результаты контроля форм ПУ-6</b></div>

    <table>
        <tr>
            <td>Всего форм:</td>
            <td>{{ totalCount }}</td>
        </tr>
        <tr>
            <td>Обработано:</td>
            <td>{{ processedCount }}</td>
        </tr>
        <tr>
            <td style='min-width:200px'>Некорректных форм:</td>
            <td>{{ errorsFormsCount }}</td>
        </tr>
    </table>
    <br/>

    <table class='table_header'>
        <tr class='border'>
            <td class='border'>Страховой номер</td>
            <td class='border'>ФИО</td>
            <td class='border'>Ошибки</td>
        </tr>
        {% foreach row in rows %}
        <tr class='border'>
            <td class='border'>{{ row.EnsuranceNum }}</td>
            <td class='border align-left'>{{ row.PersonName }}</td>   
            <td class='border align-left'>{{ row.ErrorText }}</td> 
        </tr>
        {% endfor %}            
    </table>
</div>
        ";

        private string _footer = @"
                </body>
                </html>
            ";

        /// <summary>
        /// A new Engine renders only _template with the counts and rows. _header and _footer hold
        /// no placeholders and are joined around the result untouched, so the returned string is a
        /// whole HTML document.
        /// </summary>
        public string Print(List<ValidationResultPrintRow> dataRows, int totalCount, int processedCount, int errorsFormsCount)
        {
            var engine = new Engine();

            var viewBag = new ViewBag();
            viewBag["totalCount"] = totalCount;
            viewBag["processedCount"] = processedCount;
            viewBag["errorsFormsCount"] = errorsFormsCount;
            viewBag["rows"] = dataRows;

            var rndr = engine.Render(_template, viewBag);
            return _header + rndr + _footer;
        }
    }
}
