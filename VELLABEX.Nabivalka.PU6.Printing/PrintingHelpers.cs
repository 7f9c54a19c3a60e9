/*
 * Builds printable HTML for PU-6 forms and for a pack of them. PU6PackRenderer renders the pack's
 * forms without wrapping, puts their page count into a title block placed before them, and wraps
 * the whole text once with PrintingHelpers.WrapToHtmlDocument. PU6FormRenderer renders each form
 * as a first part, a periods table and a footer, and joins forms with Templates.PageBreak. Its
 * _pagesCount field is shared by its methods and numbers pages in order, including the extra pages
 * added when a periods table spills over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Templater20;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Printing
{
    public class PU6PackRenderer
    {
        public string Render(PackDTO pack)
        {
            var pageCount = 0;
            var renderer = new PU6FormRenderer();
            // Passing false keeps the forms unwrapped, so the final document has a single html
            // wrapper around the title and forms together.
            var pu6Rendered = renderer.Render(pack.PU6Forms,false);
            // PagesCount counts one page per form plus each continuation page of a long periods
            // table, and the title shows that total.
            pageCount += pu6Rendered.PagesCount;

            var str = RenderPU6PackTitle(pack, pageCount) + "\n";
            str += pu6Rendered.RenderedText;
            return PrintingHelpers.WrapToHtmlDocument(str);
        }

        private string RenderPU6PackTitle(PackDTO pack, int pageCount)
        {
            var viewBag = new ViewBag();
            viewBag["unp"] = pack.UNN;
            viewBag["payerid"] = pack.PayerId;
            viewBag["payername"] = pack.Payer.ShortName;
            viewBag["packnum"] = pack.PackNum;
            viewBag["pagecount"] = pageCount;
            viewBag["pu6type"] = (int)pack.PU6Type;
            viewBag["paymentsum"] = pack.PaymentSum;
            viewBag["contributionsum"] = pack.ContributionSum;
            viewBag["contribution"] = pack.Contribution;
            return new Engine().Render(Templates.PU6PackTitle, viewBag);
        }
    }

    public class PrintingHelpers
    {
        /// <summary>
        /// The body is inserted as is. The pagebreak, table and pu6formheader classes used by the
        /// rendered parts are defined in this style block.
        /// </summary>
        public static string WrapToHtmlDocument(string body)
        {
            return @" <!DOCTYPE html>
                <html>
                <style type='text/css'>
                    body {font-family: 'Times New Roman', Times, serif; font-size: 17px}
                    .page {width: 925px; }
                    .small_font { font-size: 14px; }
            
                    .pagebreak { page-break-after: always; }
                    .border { border: 1px solid black; }
                    .center { text-align: center; } 

                    .div_forms { border-style: solid; border-width: 1px; border-color: black; width: 26px; text-align: center } 
                    .pu6formheader {text-align: right}
                    .header {text-align: center}

                    .table, .table td {border-collapse: collapse; border-style: solid; border-width: 1px; border-color: black; text-align: center;}
                    .table td { padding-left: 5px; padding-top: 2px; padding-right: 5px; padding-bottom: 2px; }
                </style>
                <head>
                    <meta charset='UTF-8'>
                    <title></title>
                </head>
                <body>
            " + body + @"</body>
            </html>";
        }
    }

    public class PU6FormRendererResult
    {
        public string RenderedText { get; private set; }
        public int PagesCount { get; private set; }

        public PU6FormRendererResult(string renderedText, int pagesCount)
        {
            RenderedText = renderedText;
            PagesCount = pagesCount;
        }
    }

    public class PU6FormRenderer
    {
        /// <summary>
        /// This is the running page number. It is reset at the start of each list render,
        /// incremented once per form and once per continuation page of a periods table, and read as
        /// pu6number by the form and page headers.
        /// </summary>
        private int _pagesCount = 0;

        public PU6FormRendererResult Render(List<PU6DTO> pu6Forms, bool wrapToHtml = true)
        {
            string res = "";
            _pagesCount = 0;
            // Last throws InvalidOperationException on an empty list, so at least one form is
            // required. The reference comparison with it below leaves out the page break after the
            // final form.
            var last = pu6Forms.Last();
            foreach (var pu6 in pu6Forms)
            {
                _pagesCount++;
                res += Render(pu6);
                res += "\n";
                if (pu6 != last)
                {
                    res += Templates.PageBreak + "\n";
                }
            }

            if (wrapToHtml)
                res = PrintingHelpers.WrapToHtmlDocument(res);
            return new PU6FormRendererResult(res, _pagesCount);
        }

        private string Render(PU6DTO pu6)
        {
            var viewBag = new ViewBag();
            // _pagesCount has already been incremented for this form, so the first form gets 1. If
            // the first form's periods spill onto two more pages, the second form gets 4.
            viewBag["pu6number"] = _pagesCount;
            viewBag["ensurancenum"] = pu6.EnsuranceNum;
            viewBag["lname"] = pu6.LName;
            viewBag["fname"] = pu6.FName;
            viewBag["mname"] = pu6.MName;
            viewBag["quarter"] = pu6.Quarter;
            // The year string is stored under the key items, which is the name the first-part
            // template has to use.
            viewBag["items"] = pu6.Year.ToString();

            viewBag["pu6type"] = (int)pu6.PU6Type;
            viewBag["payerid"] = pu6.PayerId;
            viewBag["payername"] = pu6.Payer.ShortName;
            viewBag["tariff"] = pu6.Tariff;
            viewBag["paymentSumTotal"] = pu6.PaymentSum;
            viewBag["ContributionSumTotal"] = pu6.ContributionSum;
            viewBag["ContributionTotal"] = pu6.Contribution;
            viewBag["byConclusion"] = pu6.ByConclusion?1:0;
            // Contributions are sorted, empty entries are appended for the missing months 1 to 12,
            // and the list is sorted again. For example, with months 1 and 3 present, the result
            // is twelve rows in month order. ToList makes a new list, so pu6.Contributions itself
            // gains no entries.
            var contributions = pu6.Contributions.OrderBy(o => o.Month).ToList();
            AddMissingContributionsMonths(contributions);
            viewBag["sums"] = contributions.OrderBy(o => o.Month);

            string res = new Engine().Render(Templates.PU6FormPart1, viewBag);

            // Up to two periods use the single table with its header, and three or more go through
            // the paginated path.
            if (pu6.ActivityPeriods.Count <= 2)
            {
                res += CreateSimplePeriodTableText(pu6.ActivityPeriods);
            }
            else
            {
                res += CreatePeriodTableText(pu6.ActivityPeriods);
            }

            viewBag = new ViewBag();
            viewBag["FillDate"] = pu6.FillDate;
            res += new Engine().Render(Templates.PU6FormFooter, viewBag);
            return res;
        }

        private string CreateSimplePeriodTableText(List<ActivityPeriodDTO> periods)
        {
            var tmpl = Templates.PU6PeriodsHeader + Templates.PU6PeriodsTable;
            var viewBag = new ViewBag();
            viewBag["periods"] = periods;
            return new Engine().Render(tmpl, viewBag);
        }

        private string CreatePeriodTableText(List<ActivityPeriodDTO> periods)
        {
            var bag = new ViewBag();

            int firstPageRows;
            // This is reached only with more than two periods. With 3 to 7 periods the last one
            // goes to a continuation page, so 5 gives 4 and then 1. With more than 7, the form's
            // own page gets 7.
            if (periods.Count > 2 && periods.Count <= 7)
                firstPageRows = periods.Count - 1;
            else
                if (periods.Count > 7)
                    firstPageRows = 7;
                else
                    firstPageRows = periods.Count;
            bag["periods"] = periods.Take(firstPageRows);
            var textRendered = new Engine().Render(Templates.PU6PeriodsTable, bag);

            // A continuation page takes 47 rows when more than 48 remain, all of them when 42 or
            // fewer remain, and 42 when 43 to 48 remain. For 60 periods the pages are 7, 47 and 6;
            // for 52 they are 7, 42 and 3.
            for (int i = firstPageRows; i < periods.Count; )
            {
                var pageBag = new ViewBag();
                int pageRows;
                // Если строк в периодах больше 48 ,
                // тогда на странице выводим 47 строк
                if (periods.Count - i > 48)
                    pageRows = 47;
                else
                if (periods.Count - i <= 42)
                    // Если строк в периодах осталось равно или меньше 42, тогда выводим тоже количество строк.
                    pageRows = periods.Count - i;
                else
                    // Во всех остальных случаях выводим 42 строчки
                    pageRows = 42;

                // Поточно прибавляем 1  ей страницу
                _pagesCount++;
                pageBag["periods"] = periods.Skip(i).Take(pageRows);
                pageBag["pu6number"] = _pagesCount;

                textRendered += "<div class='pagebreak'>&nbsp</div>";
                // Each continuation page shows its own page number and repeats the table template,
                // but not the periods header.
                textRendered += new Engine().Render("<div  class='pu6formheader'>Стр. {{pu6number}}</div>" + Templates.PU6PeriodsTable, pageBag);
                // Увеличиваем начало счётчика до конца выведенных строк
                i += pageRows;
            }
            // The periods header is placed only once, before the first-page table.
            return Templates.PU6PeriodsHeader + textRendered;
        }

        /// <summary>
        /// Adds an entry holding only Month for each month from 1 to 12 that no entry has yet,
        /// appending it to the end. Existing entries, including duplicates and months outside that
        /// range, are kept.
        /// </summary>
        private static void AddMissingContributionsMonths(List<ContributionDTO> contributions)
        {
            foreach (int month in Enumerable.Range(1, 12))
            {
                if (!contributions.Any(c => c.Month == month))
                {
                    contributions.Add(new ContributionDTO { Month = month });
                }
            }
        }
    }
}
