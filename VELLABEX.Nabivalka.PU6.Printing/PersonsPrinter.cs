/*
 * Renders a list of insured persons into one HTML document as a paginated table. Print fills a
 * first page, then repeats the row template for further pages separated by page-break divs, and
 * finally wraps all pages in the header and footer strings. Each page is a separate Templater20
 * render with its own ViewBag, which holds only that page's slice under the key persons.
 */
using System.Collections.Generic;
using System.Linq;
using Templater20;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Printing
{
    /// <summary>
    /// урезанная версия рендера ПУ-6, под печать списка физиков.
    /// </summary>
    public class PersonsPrinter
    {
        private string templateHeader =
            @"
            <!DOCTYPE html>
                <html>
                <style type='text/css'>
                    .border { border: 1px solid black; text-align: center top; border-collapse: collapse; font-family: 'Times New Roman', Times, serif; font-size: 12px; }
                    .text { text-align: center; }
                    .table_rows { border: 1px solid black; text-align: center; border-collapse: collapse; font-family: 'Times New Roman', Times, serif; font-size: 12px; width: 595px;}
                    body {font-family: 'Times New Roman', Times, serif; font-size: 15px}
                    .pagebreak { page-break-after: always; }
                </style>
                <head>
                     <meta charset='UTF-8'>
                    <title></title>
                </head>            
                <body >
                <div class='text'>СПРАВОЧНИК ЗАСТРАХОВАННЫХ ЛИЦ</div>  
            <br>
            ";

        /// <summary>
        /// This template is rendered once per page, so every page gets its own column heading row.
        /// It reads only EnsuranceNumber, LastName, FirstName and MiddleName from each item under
        /// persons.
        /// </summary>
        private string template =
            @"
                    <table class='table_rows'>
                        <tr class='border'>
                            <td class='border'>Страховой номер</td>
                            <td class='border'>Фамилия</td>
                            <td class='border'>Имя</td>
                            <td class='border'>Отчество</td>
                        </tr>
                        {% foreach person in persons %}
                        <tr class='border'>
                            <td class='border'>{{ person.EnsuranceNumber }}</td>
                            <td class='border'>{{ person.LastName }}</td>
                            <td class='border'>{{ person.FirstName }}</td> 
                            <td class='border'>{{ person.MiddleName }}</td> 
                        </tr>
                        {% endfor %}
                    </table>
            ";

        private string templateFooter =
        @"
                </body>
                </html>
            ";

        public string Print(List<PersonDTO> persons)
        {
            // The first page holds at most 64 rows, but up to 65 persons stay on a single page.
            // For example, 65 persons give one page of 65, while 66 give 64 and then 2.
            int firstPageRows;
            //если строк > 65 то мы пишем 64строки на первую страницу
            if (persons.Count > 65)
                firstPageRows = 64;
            else
                firstPageRows = persons.Count;



            var viewBag = new ViewBag();
            viewBag["persons"] = persons.Take(firstPageRows); 

            var renderer = new Engine();
            var res = renderer.Render(template, viewBag);

            // Continuation pages take up to 66 rows each, and i advances by pageRows until it
            // reaches persons.Count. For 150 persons the pages are 64, 66 and 20.
            for (int i = firstPageRows; i < persons.Count; )
            {
                int pageRows;

                // если оставшееся кол-во строк > 66 то в конце страницы пишем 66 строки, 
                if (persons.Count - i > 66)
                    pageRows = 66;
                else
                    // если оставшееся кол-во строк <= 66 пишем всё
                    pageRows = persons.Count - i;

                var pagePersons = persons.Skip(i).Take(pageRows).ToList();
                if (pagePersons.Count == 0)
                    break;
                var pageBag = new ViewBag();
                pageBag["persons"] = pagePersons;

                // The separator goes before each continuation page, so the last page has no
                // trailing break. Its class uses the pagebreak rule defined in templateHeader.
                res += "<div class='pagebreak'>&nbsp</div>";
                res += renderer.Render(template, pageBag);
                i += pageRows;
            }
            // The header and footer are added only once, so the page tables together form the body
            // of a single document.
            return templateHeader + res + templateFooter;
        }
    }
}
