/*
 * Checks the HTML that the printing renderers produce, and two helpers they rely on. It covers the
 * Russian number and date formats in a form printout, which title row of a pack shows the totals,
 * how long forms and the persons journal split into pages, the browser page-setup registry values,
 * and the PDF conversion. Form builds a form with a chosen number of identical periods. Count
 * counts literal occurrences, so the page tests can split the HTML on break markers and count
 * table rows in each piece.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.Printing;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// Printouts as Printer.Print renders them (under LANG=ru_RU.UTF-8, as the program runs), the
  /// renderers' page splits and pack title rows, and the HTML to PDF conversion.
  /// </summary>
  public class PrintingTests
  {
    /// <summary>
    /// This marker separates a form's pages; Templates.PageBreak separates whole forms.
    /// </summary>
    private const string ContinuationBreak = "<div class='pagebreak'>&nbsp</div>";
    /// <summary>
    /// In ru-RU formatting the thousands separator is a non-breaking space, so 1234.5 prints as 1
    /// 234,50.
    /// </summary>
    private const string Nbsp = "\u00a0";

    private static readonly VELLABEXPayerDTO Payer = new VELLABEXPayerDTO { PayerId = 123456789, ShortName = "ОАО \"Завод\"" };

    /// <summary>
    /// All the periods are identical and there is one April contribution, so only the period count
    /// differs between uses.
    /// </summary>
    private static PU6DTO Form(int periods, PU6Type type = PU6Type.Initial)
    {
      var pu6 = new PU6DTO
      {
        PU6Type = type,
        EnsuranceNum = "3010180A001PB1",
        LName = "Иванов",
        FName = "Пётр",
        MName = "Сергеевич",
        Year = 2020,
        Quarter = 2,
        PayerId = Payer.PayerId,
        Payer = Payer,
        Tariff = 3,
        PaymentSum = 1234.5m,
        ContributionSum = 37.04m,
        Contribution = 37.04m,
        FillDate = new DateTime(2020, 7, 15)
      };
      pu6.Contributions.Add(new ContributionDTO { Month = 4, PaymentSum = 1234.5m, ContributionSum = 37.04m });
      for (var i = 0; i < periods; i++)
      {
        pu6.ActivityPeriods.Add(new ActivityPeriodDTO(pu6)
        {
          DateFrom = new DateTime(2020, 4, 1),
          DateTo = new DateTime(2020, 6, 30),
          ProfessionCode = 7212,
          ProfessionSubCode = 3,
          ActivityTypeCode = "ВРЕДН"
        });
      }
      return pu6;
    }

    private static int Count(string text, string part)
    {
      // Regex.Escape makes the part match literally; matches do not overlap.
      return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void FormsPrintoutHoldsTheFormInRussianFormat()
    {
      var html = new PU6FormRenderer().Render(new List<PU6DTO> { Form(1) }, true).RenderedText;

      Assert.Contains("<meta charset='UTF-8'>", html);
      Assert.Contains("Стр. 1", html);
      Assert.Contains("Фамилия Иванов", html);
      // The April row shows 1234.5 as 1 234,50 and 37.04 as 37,04.
      Assert.Matches("Апрель</td>\\s*<td class='border padded'>1" + Nbsp + "234,50</td>\\s*<td class='border padded'>37,04</td>", html);
      Assert.Matches("Итого</td>\\s*<td class='border padded'>1" + Nbsp + "234,50</td>", html);
      Assert.Contains("<td class='border padded'>01.04.2020</td>", html);
      Assert.Contains("<td class='border padded'>30.06.2020</td>", html);
      // The profession code and subcode are printed joined by a dot: 7212 and 3.
      Assert.Contains("<td class='border padded'>7212.3</td>", html);
      Assert.Contains("15.07.2020", html);
      // A month without payments still gets a row, with an &nbsp cell.
      Assert.Matches("Январь</td>\\s*<td class='border padded'>&nbsp</td>", html);
      Assert.Contains("Декабрь</td>", html);
    }

    [Theory]
    [InlineData(PU6Type.Initial, "Исходная")]
    [InlineData(PU6Type.InitialDebitor, "Исходная")]
    [InlineData(PU6Type.Correct, "Корректирующая")]
    [InlineData(PU6Type.CorrectDebitor, "Корректирующая")]
    [InlineData(PU6Type.Appointment, "Назначение пенсии")]
    [InlineData(PU6Type.AppointmentDebitor, "Назначение пенсии")]
    [InlineData(PU6Type.Cancel, null)]
    public void PackTitleShowsTheTotalsInTheRowOfItsFormType(PU6Type type, string totalsRow)
    {
      var pack = new PackDTO { UNN = "190000001", PayerId = Payer.PayerId, Payer = Payer, PackNum = 7, PU6Type = type, PaymentSum = 7405, ContributionSum = 222.16m, Contribution = 222.16m };
      pack.AddPU6(Form(1, type));

      var html = new PU6PackRenderer().Render(pack);

      Assert.Contains("Номер пачки 7", html);
      // Only the row that matches the pack's form type holds the totals; a Cancel pack fills none
      // of the three rows.
      foreach (var row in new[] { "Исходная", "Корректирующая", "Назначение пенсии" })
      {
        // The lazy match takes the cells up to the end of that row only.
        var cells = Regex.Match(html, "<td>" + row + "</td>(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
        // The payment total appears once; 222,16 appears twice because ContributionSum and
        // Contribution are both printed.
        Assert.Equal(row == totalsRow ? 1 : 0, Count(cells, "7" + Nbsp + "405,00"));
        Assert.Equal(row == totalsRow ? 2 : 0, Count(cells, "222,16"));
      }
    }

    /// <summary>
    /// Up to 2 periods stay on the form page; 3 to 7 leave the last one to a continuation page;
    /// more put 7 on the form page, then 47 per page while more than 48 remain, else up to 42.
    /// Each continuation page takes the next number, so the next form and the pack's sheet count
    /// move on.
    /// </summary>
    [Theory]
    [InlineData(2, new[] { 2 })]
    [InlineData(3, new[] { 2, 1 })]
    [InlineData(7, new[] { 6, 1 })]
    [InlineData(10, new[] { 7, 3 })]
    [InlineData(50, new[] { 7, 42, 1 })]
    [InlineData(56, new[] { 7, 47, 2 })]
    public void LongFormPeriodsGoOnContinuationPages(int periods, int[] rowsPerPage)
    {
      var pack = new PackDTO { Payer = Payer, PU6Type = PU6Type.Initial };
      pack.AddPU6(Form(periods));
      // A second form follows so that its page number shows where the first form's pages end.
      pack.AddPU6(Form(1));

      var html = new PU6PackRenderer().Render(pack);

      var forms = html.Split(new[] { Templates.PageBreak }, StringSplitOptions.None);
      // Skip(1) drops the text before the first break, so pages[0] is the form page and pages[n -
      // 1] is page n. For 50 periods, 7 go on the form page, and the 43 left are not more than 48,
      // so 42 go on one page and 1 on the next. For 56, 7 go first, the 49 left exceed 48 so 47
      // follow, then 2.
      var pages = forms[0].Split(new[] { ContinuationBreak }, StringSplitOptions.None).Skip(1).ToArray();
      Assert.Equal(rowsPerPage, pages.Select(p => Count(p, "<tr class='border padded'>")));
      for (var page = 2; page <= rowsPerPage.Length; page++)
        Assert.StartsWith("<div  class='pu6formheader'>Стр. " + page + "</div>", pages[page - 1]);
      // The next form starts one page past the last continuation page.
      Assert.Contains("Стр. " + (rowsPerPage.Length + 1) + "</div>", forms[1]);
      // The sheet count is the first form's pages plus one for the second form.
      Assert.Contains("Количество листов в пачке " + (rowsPerPage.Length + 1) + "<", html);
    }

    [Theory]
    [InlineData(65, new[] { 65 })]
    [InlineData(66, new[] { 64, 2 })]
    [InlineData(200, new[] { 64, 66, 66, 4 })]
    public void PersonsJournalTakes64RowsOnTheTitlePageThen66(int persons, int[] rowsPerPage)
    {
      var list = Enumerable.Range(1, persons).Select(i => new PersonDTO { EnsuranceNumber = "N" + i, LastName = "Фамилия" + i }).ToList();

      var html = new PersonsPrinter().Print(list);

      var pages = html.Split(new[] { ContinuationBreak }, StringSplitOptions.None);
      // Each page has one header row besides the person rows, hence the minus one. Trace for 200:
      // 64 + 66 + 66 = 196, leaving 4; 65 persons still fit on a single page.
      Assert.Equal(rowsPerPage, pages.Select(p => Count(p, "<tr class='border'>") - 1));
      // The journal title is printed only once, on the first page.
      Assert.Equal(1, Count(html, "СПРАВОЧНИК ЗАСТРАХОВАННЫХ ЛИЦ"));
    }

    [Fact]
    public void PageSetupWithoutMarginsIsClearedAndRestored()
    {
      const string keyName = "Software\\Microsoft\\Internet Explorer\\PageSetup";
      // The test writes into the current user's real page-setup key: it sets a header and removes
      // both margins.
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
      {
        key.SetValue("header", "&w&bPage &p of &P");
        key.DeleteValue("margin_top", false);
        key.DeleteValue("margin_bottom", false);
      }

      // Clearing empties the header and writes 0.55 as the top margin when none is set.
      RegistrySettings.ClearBrowserPrintHeaderAndFooter();
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
      {
        Assert.Equal("", key.GetValue("header"));
        Assert.Equal("0.55", key.GetValue("margin_top"));
      }

      // Restoring brings back the header that was saved; the margins are not checked afterwards.
      RegistrySettings.RestoreUserBrowserPrintSettings();
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
        Assert.Equal("&w&bPage &p of &P", key.GetValue("header"));
    }

    [Fact]
    public void ConverterWritesTheReportListAsALandscapePdf()
    {
      var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      var htmlPath = Path.Combine(dir, "report.html");
      var pdfPath = Path.Combine(dir, "report.pdf");
      var rows = new List<PrintableReportRow> { new PrintableReportRow { RowId = 1, ProfessionCode = "7212", ProfessionName = "Сварщик" } };
      // The report list is rendered to a file first, because the converter reads from a path.
      File.WriteAllText(htmlPath, new VELLABEXReportRowsRenderer().Render(rows, 12, new DateTime(2020, 3, 4), "ОАО \"Завод\""));

      new WkHtmlToPdfWrapper(PageOrientation.Landscape).Start(htmlPath, pdfPath);

      // The bytes are read as ASCII so that the PDF's plain-text markers can be searched.
      var pdf = Encoding.ASCII.GetString(File.ReadAllBytes(pdfPath));
      // The folder is deleted before the asserts, so a failing assert does not leave it behind.
      Directory.Delete(dir, true);
      Assert.StartsWith("%PDF", pdf);
      // A landscape A4 page is 842 points wide, and that width comes first in the MediaBox.
      Assert.Contains("/MediaBox [0 0 842", pdf);
    }
  }
}
