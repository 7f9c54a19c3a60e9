/*
 * Turns a list of workplace rows into one HTML sheet titled with a report number, a date and a
 * payer name. PrintableReportRow is a plain field holder whose public fields the template reads by
 * name. VELLABEXReportRowsRenderer.Render puts the rows and the three heading values into a
 * ViewBag and renders a fixed inline template with Templater20 in a single pass. All rows go into
 * one table with no page breaks.
 */
using System;
using System.Collections.Generic;
using Templater20;


namespace VELLABEX.Nabivalka.PU6.Printing
{
    /// <summary>
    /// Класс для строк перечня к печати.
    /// </summary>
    public class PrintableReportRow
    {
        /// <summary>
        /// Номер порядковый в отчёте.
        /// </summary>
        public int RowId;
        /// <summary>
        /// Код профессии.
        /// </summary>
        public string ProfessionCode;
        /// <summary>
        /// Полное наименование должности / профессии.
        /// </summary>
        public string ProfessionName;
        /// <summary>
        /// Код подразделения. 
        /// </summary>
        public string SubDivCode;
        /// <summary>
        /// Наименование подразделения.
        /// </summary>
        public string SubDivName;
        /// <summary>
        /// Код вида деятельности.
        /// </summary>
        public string ActivityTypeCodeName;
        /// <summary>
        /// Дата начала аттестации.
        /// </summary>
        public string ActualDateFrom;
        /// <summary>
        /// Дата окончания аттестации.
        /// </summary>
        public string ActualDateTo;
        /// <summary>
        /// Тариф взносов.
        /// </summary>
        public string Tariff;
        /// <summary>
        /// Особые отметки.
        /// </summary>
        public string SpecialMark;
        /// <summary>
        /// Основание для занесения в список.
        /// </summary>
        public string Reason;
        /// <summary>
        /// Дата начала периода действия заявления
        /// </summary>
        public string BeginDate;
        /// <summary>
        /// Дата окончания периода действия заявления
        /// </summary>
        public string EndDate;
        public string RowType;
        public string ReportStartDate;
        public string CancelDate;
        public int OrderNum;
        public string DeletedByRowNum;
        public string DeletedByReportNum;
        public int ReportID;
        /// <summary>
        /// Количество рабочих мест.
        /// </summary>
        public string WorkplacesAmount;
    }
    /// <summary>
    /// Класс для отрисовки перечня.
    /// </summary>
    public class VELLABEXReportRowsRenderer
    {
        /// <summary>
        /// Функция для отрисовки листа перечня.
        /// </summary>
        /// <param name="rows">Список строк перечня.</param>
        /// <param name="VELLABEXReportId">Номер перечня.</param>
        /// <param name="StartDate">Дата перечня.</param>
        /// <param name="PayerName">Имя плательщика.</param>
        public string Render(List<PrintableReportRow> rows, int VELLABEXReportId, DateTime StartDate, string PayerName)
        {
            // The template is a complete document, so the result needs no extra wrapping. The
            // heading uses VELLABEXReportId, StartDate passed through the ToDate filter, and
            // PayerName. The loop emits one table row per item in rows, with the columns RowId,
            // Reason, ProfessionCode, ProfessionName, SubDivName, SpecialMark,
            // ActivityTypeCodeName, Tariff, WorkplacesAmount, ActualDateFrom and ActualDateTo in
            // that order. Adding a column needs both a header cell and a row cell here.
            var tpl = @"<!DOCTYPE html>
            <html>
            <style type='text/css'>
                .border { border: 1px solid black; text-align: center top; border-collapse: collapse; font-family: 'Times New Roman', Times, serif; font-size: 12px; }
                .text { text-align: center; }
                .table_rows { border: 1px solid black; text-align: center; border-collapse: collapse; font-family: 'Times New Roman', Times, serif; font-size: 12px; }
                body {font-family: 'Times New Roman', Times, serif; font-size: 15px}
            </style>
            <head>
                <meta charset='UTF-8'>
                <title></title>
            </head>            
            <body>
            <div class='text'>ПЕРЕЧЕНЬ № {{ VELLABEXReportId }} от {{ StartDate | ToDate }}</div>  
            <br><div class='text'>рабочих мест с особыми условиями труда организации<br>для целей профессионального пенсионного страхования</div>
            <br>
            <br><div class='text'>{{ PayerName }}</div>
            <br>
            <table class='table_rows' style='width: 100%;'>
            <tr class='border'>
                <td class='border'>№ п/п</td>
                <td class='border'>Основание для включения<br>рабочего места с<br>особыми<br>условиями труда<br>в перечень</td>
                <td class='border'>Код<br>профессии<br>(должности)</td>
                <td class='border'>Наименование<br>профессии<br>(должности)</td>
                <td class='border'>Наименование<br>структурного<br>подразделения</td>
                <td class='border'>Особые показатели</td>
                <td class='border'>Код вида<br>деятельности</td>
                <td class='border'>Тариф<br>взносов</td>
                <td class='border'>Количество<br>рабочих<br>мест</td>
                <td class='border'>Дата начала<br>периода действия<br>результатов<br>аттестации<br>(оценки) рабочих<br>мест по условиям<br>труда</td>
                <td class='border'>Дата окончания<br>периода действия<br>результатов<br>аттестации<br>(оценки) рабочих<br>мест по условиям<br>труда</td>
            </tr>
            {% foreach row in rows %}
            <tr class='border'>
                <td class='border'>{{ row.RowId }}</td>
                <td class='border'>{{ row.Reason }}</td>
                <td class='border'>{{ row.ProfessionCode }}</td>                
                <td class='border'>{{ row.ProfessionName }}</td>
                <td class='border'>{{ row.SubDivName }}</td>
                <td class='border'>{{ row.SpecialMark }}</td>
                <td class='border'>{{ row.ActivityTypeCodeName }}</td>
                <td class='border'>{{ row.Tariff }}</td>
                <td class='border'>{{ row.WorkplacesAmount }}</td>
                <td class='border'>{{ row.ActualDateFrom}}</td>
                <td class='border'>{{ row.ActualDateTo}}</td>
            </tr>
            {% endfor %}
            </table>
            </body>
            </html>";

            // A fresh engine and bag are made on each call, so nothing is carried between renders.
            Templater20.Engine engine = new Engine();
            Templater20.ViewBag viewBag = new ViewBag();
            // These keys have to match the template placeholders exactly, including case.
            viewBag["VELLABEXReportId"] = VELLABEXReportId;
            // StartDate is passed as a DateTime and is formatted only by the ToDate filter in the
            // template.
            viewBag["StartDate"] = StartDate;
            viewBag["PayerName"  ] = PayerName;            
            // Rows are emitted in list order and RowId is printed as supplied, so numbering and
            // ordering come from the caller. An empty list yields only the heading row.
            viewBag["rows"] = rows;

            // The single render returns the whole sheet as one string.
            return engine.Render(tpl, viewBag);
        }

    }
}
