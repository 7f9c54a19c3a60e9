/*
 * Opens the dictionary forms the way the menu does and checks their grids and filter combo boxes
 * against a freshly built test database. It also checks that the grid printing provider splits a
 * long grid over several pages. The constructor builds a new database for each test and hooks
 * Application.ThreadException, so that Open can assert that no exception was raised while the form
 * loaded. Find searches only the form that Open created, so Open must run first. Column reads a
 * grid column in its current display order, which lets the filter and sort tests compare row order
 * as well as content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELLABEX.Nabivalka.Common.CustomPrintModule.PrintBlocks;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2.Tools;
using VELLABEX.Nabivalka.Common.VELLABEXDictionary;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The dictionary viewer on the reference rows of pu6_install.sql (the payer's status history of
  /// sample_payer.sql), opened as the menu opens it (Show runs its Load), and the grid printing it
  /// uses. Printing needs an installed printer under Mono.
  /// </summary>
  public class DictionaryTests : IDisposable
  {
    /// <summary>
    /// Filled by OnThreadException; asserted empty after Show in Open and after the simulated key
    /// press.
    /// </summary>
    private readonly List<Exception> errors = new List<Exception>();
    /// <summary>
    /// Set by Open and null until then; Dispose uses ?. so the printing test, which never opens a
    /// form, still disposes cleanly.
    /// </summary>
    private fDictionary form;

    public DictionaryTests()
    {
      // xUnit builds a new instance for each test, so every test starts on a freshly created
      // database.
      TestDatabase.Create();
      // Hooked before any form is shown, so an exception raised in Load is already caught.
      Application.ThreadException += OnThreadException;
    }

    public void Dispose()
    {
      // Application.ThreadException is static, so the handler must be removed here; otherwise this
      // instance's list would keep collecting exceptions from later tests.
      Application.ThreadException -= OnThreadException;
      form?.Dispose();
    }

    // Mono hands an exception thrown in Load to Application.ThreadException instead of Show's caller.
    private void OnThreadException(object sender, ThreadExceptionEventArgs e)
    {
      errors.Add(e.Exception);
    }

    private DataGridView Open(string dictionaryName)
    {
      form = new fDictionary(dictionaryName, ConfigurationManager.ConnectionStrings["DatabaseConnectionString"].ConnectionString);
      form.Show();
      // Processes pending window messages, so work queued by Show has run before the errors are
      // checked.
      Application.DoEvents();
      Assert.Empty(errors);
      return Find<DataGridView>("dgvDictionary");
    }

    private T Find<T>(string name) where T : Control
    {
      // Single throws if the name matches no control or several, and the search includes nested
      // child controls.
      return (T)form.Controls.Find(name, true).Single();
    }

    private static string[] Column(DataGridView grid, string name)
    {
      return grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[name].Value)).ToArray();
    }

    [Theory]
    [InlineData("mnItmVellabexProf", 5)]
    [InlineData("mnItmSpecialMarks", 5)]
    [InlineData("mnItmActivityTypes", 6)]
    [InlineData("mnItmOkrb", 5)]
    [InlineData("mnItmProfDet", 4)]
    [InlineData("mnItmOrgSubType", 3)]
    [InlineData("mnItmStatusHistory", 2)]
    [InlineData("mnItmOKRBOfficialDoc2017", 4)]
    public void EachDictionaryOpensOnTheShippedRows(string dictionaryName, int rows)
    {
      // Each count is the number of reference rows the install script ships for that dictionary.
      Assert.Equal(rows, Open(dictionaryName).Rows.Count);
    }

    [Fact]
    public void OrgStatusOpensOnThePayersKindAndFiltersAndSorts()
    {
      DataGridView grid = Open("mnItmOrgStatus");
      ComboBox filter = Find<ComboBox>("cbFilter");

      // The payer's actual status (tblPayerStatusHist from 2010) is 111, a commercial organisation.
      Assert.Equal("Коммерческая организация", filter.Text);
      // With the commercial kind preselected, only three of the four codes are shown, in this
      // order.
      Assert.Equal(new[] { "111", "121", "112" }, Column(grid, "PPSORGCODE"));

      // Choosing another item refilters the grid immediately; only code 211 belongs to the
      // non-commercial kind.
      filter.SelectedIndex = filter.FindStringExact("Некоммерческая организация");
      Assert.Equal(new[] { "211" }, Column(grid, "PPSORGCODE"));

      // Index 0 brings back all four codes, which the descending sort then orders 211, 121, 112,
      // 111.
      filter.SelectedIndex = 0;
      grid.Sort(grid.Columns["PPSORGCODE"], ListSortDirection.Descending);
      Assert.Equal(new[] { "211", "121", "112", "111" }, Column(grid, "PPSORGCODE"));
    }

    [Fact]
    public void OrgStatusOpensOnAllKindsWithoutAPayer()
    {
      // Removes the payer and its history, so the form has no status to preselect.
      TestDatabase.Execute("pu6.sqlite3", "DELETE FROM tblPayerStatusHist; DELETE FROM tblPayer;");

      DataGridView grid = Open("mnItmOrgStatus");

      // Index -1 means no item is selected, and all four rows stay visible.
      Assert.Equal(-1, Find<ComboBox>("cbFilter").SelectedIndex);
      Assert.Equal(4, grid.Rows.Count);
    }

    [Fact]
    public void ProfessionsNotByUseAreTheRowsWithoutTheMark()
    {
      DataGridView grid = Open("mnItmVellabexProf");
      ComboBox filter = Find<ComboBox>("cbFilter");

      // The "Нет" item keeps the four professions without the mark, in the order asserted below.
      filter.SelectedIndex = filter.FindStringExact("Нет");

      Assert.Equal(new[] { "19756", "11621", "24038", "20463" }, Column(grid, "OKRBCODE"));
    }

    [Fact]
    public void TypingALetterIntoTheSpecialMarksFilterPassesOverTheBlankDocuments()
    {
      Open("mnItmSpecialMarks");
      ComboBox filter = Find<ComboBox>("cbFilter");

      // A typed letter (WM_CHAR) is searched from the selected item on: the blank documents come first.
      Message key = Message.Create(filter.Handle, 0x0102, (IntPtr)'С', IntPtr.Zero);
      // Delivered straight to the control's window target instead of through the message queue;
      // DoEvents then runs what the handler queued.
      filter.WindowTarget.OnMessage(ref key);
      Application.DoEvents();

      Assert.Empty(errors);
      Assert.StartsWith("Список 1", filter.Text);
    }

    [Fact]
    public void GridOfMoreRowsThanAPageHoldsPrintsOnSeveralPages()
    {
      var grid = new DataGridView { AllowUserToAddRows = false };
      grid.Columns.Add("code", "Код");
      grid.Columns.Add("name", "Наименование");
      for (int i = 1; i <= 200; i++)
        grid.Rows.Add(i.ToString(), "Профессия " + i);

      // Worked case: 200 rows at 20 rows per page gives 200 / 20 = 10 pages.
      Assert.Equal(10, PrintedPages(grid, 20));
      // With 0 the test does not fix the split; it only requires more than one page and no more
      // than ten.
      Assert.InRange(PrintedPages(grid, 0), 2, 10);
    }

    private static int PrintedPages(DataGridView grid, int rowsPerPage)
    {
      // PreviewPrintController keeps the rendered pages in memory, so GetPreviewPageInfo returns
      // one entry per printed page.
      var controller = new PreviewPrintController();
      var document = new PrintDocument { PrintController = controller };
      // The grid is printed with a title block, "Продолжение" as the header of later pages, a
      // footer, and the given rows-per-page value.
      PrintingDataGridViewProvider.Create(document, grid, true, true, true,
        new TitleEndPrintBlock("Справочник", Color.DarkBlue), null, new HeaderPrintBlock { Text = "Продолжение" },
        new FooterPrintBlock(), rowsPerPage, 0);
      document.Print();
      return controller.GetPreviewPageInfo().Length;
    }
  }
}
