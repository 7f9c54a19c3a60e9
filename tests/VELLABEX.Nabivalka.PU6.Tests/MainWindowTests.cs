/*
 * Saves three unpacked forms that differ only in last name, then drives OperativeViewModel the way
 * the main window does. Each test gets a new database and a new view model, and Update has loaded
 * the list before the test body runs. The tests cover filtering and reset, printing, deleting the
 * checked forms, the button flags that follow the number of checked rows, and the statuses set
 * from check results. Changing a filter property takes effect only after Filter is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Printing;
using VELLABEX.Nabivalka.PU6.ViewModel;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The main window's list through OperativeViewModel: three unpacked forms, filter and reset,
  /// delete of the checked ones, the button flags by the number of checked rows and the check
  /// statuses.
  /// </summary>
  public class MainWindowTests
  {
    private readonly PU6DB pu6DB = new PU6DB();
    private readonly OperativeViewModel viewModel;
    /// <summary>
    /// The forms as returned by Save, with the ids the status test looks up.
    /// </summary>
    private readonly List<PU6DTO> forms;

    public MainWindowTests()
    {
      TestDatabase.Create();
      forms = new[] { "КОВАЛЁВ", "ПЕТРОВ", "СИДОРОВ" }.Select(lastName => pu6DB.Save(new PU6DTO
      {
        PU6Type = PU6Type.Initial,
        Year = 2025,
        Quarter = 1,
        FillDate = new DateTime(2025, 4, 10),
        EnsuranceNum = "3150885A001PB1",
        LName = lastName,
        FName = "ИВАН",
        MName = "ИВАНОВИЧ",
        ActivityTypeCode = "СПИСОК2",
        Tariff = 6.0m,
        VELLABEXProfessionId = 101,
        ProfessionCode = 19756,
        ProfessionSubCode = 1,
        ProfessionDetailId = 1
      })).ToList();
      viewModel = new OperativeViewModel();
      // Loads the unpacked forms into PU6Forms; the tests below index and check these rows.
      viewModel.Update();
    }

    [Fact]
    public void FilterByLastNameShowsOneFormAndResetShowsAll()
    {
      viewModel.FilterLastName = "ПЕТРОВ";
      // Setting FilterLastName alone does not change the list; Filter applies it.
      viewModel.Filter();

      Assert.Equal("ПЕТРОВ", Assert.Single(viewModel.PU6Forms).LastName);
      Assert.Equal("Показано 1 из 3 форм ПУ-6", viewModel.CountShowedForms);

      // ResetFilter clears the filter fields, and the following Filter shows all three forms
      // again.
      viewModel.ResetFilter();
      viewModel.Filter();

      Assert.Null(viewModel.FilterLastName);
      Assert.Equal(3, viewModel.PU6Forms.Count);
    }

    [Fact]
    public void AllShownFormsPrintWithThePayersNumber()
    {
      string html = new PU6FormRenderer().Render(viewModel.GetAllPU6DTOs(), true).RenderedText;

      // One match per rendered form; the pattern allows any run of &nbsp before the payer number.
      Assert.Equal(3, Regex.Matches(html, "Учетный номер плательщика(&nbsp)+<span>100123</span>").Count);
    }

    [Fact]
    public void CheckedFormsAreDeletedFromListAndDatabase()
    {
      viewModel.PU6Forms[0].IsCheck = true;
      viewModel.PU6Forms[1].IsCheck = true;

      Assert.True(viewModel.RemovePU6Forms(viewModel.GetCheckedPU6Ids()));

      Assert.Single(viewModel.PU6Forms);
      // The deleted forms are also gone from the database, not only from the list.
      Assert.Single(pu6DB.GetUnpackPU6Forms());
      Assert.Equal("Показано 1 из 1 форм ПУ-6", viewModel.CountShowedForms);
      // No checked row remains, so Delete is disabled again.
      Assert.False(viewModel.DeleteEnabled);
    }

    [Fact]
    public void EditNeedsOneCheckedFormTheOtherButtonsAtLeastOne()
    {
      Assert.False(viewModel.DeleteEnabled || viewModel.ValidateEnabled || viewModel.PrintEnabled || viewModel.UnloadEnabled || viewModel.EditEnabled);

      viewModel.PU6Forms[0].IsCheck = true;
      Assert.True(viewModel.EditEnabled && viewModel.DeleteEnabled && viewModel.ValidateEnabled && viewModel.PrintEnabled && viewModel.UnloadEnabled);

      viewModel.PU6Forms[1].IsCheck = true;
      // With two checked rows, Edit turns off while the buttons that need at least one checked row
      // stay on.
      Assert.False(viewModel.EditEnabled);
      Assert.True(viewModel.DeleteEnabled);
    }

    [Fact]
    public void CheckAllChecksAndUnchecksEveryRow()
    {
      viewModel.IsCheckAll = true;
      Assert.Equal(3, viewModel.GetCheckedPU6Ids().Count);
      Assert.False(viewModel.EditEnabled);

      viewModel.IsCheckAll = false;
      Assert.Empty(viewModel.GetCheckedPU6Ids());
      Assert.False(viewModel.DeleteEnabled);
    }

    [Fact]
    public void CheckResultsMarkFormsValidOrInvalidAndShowTheErrors()
    {
      PU6DTO invalid = pu6DB.GetPU6Form(forms[1].PU6Id);
      var messages = new List<RuleMessage> { new RuleMessage(invalid, "Неверный формат страхового номера.") };

      // The second list holds the ids that were checked. Form 0 was checked and got no message,
      // form 1 got one, and form 2 was not checked.
      viewModel.SetErrorMessages(messages, new List<long> { forms[0].PU6Id, forms[1].PU6Id });

      Func<PU6DTO, PU6ValidStatus> status = form => viewModel.PU6Forms.Single(row => row.PU6Id == form.PU6Id).PU6ValidStatus;
      Assert.Equal(PU6ValidStatus.VALID, status(forms[0]));
      Assert.Equal(PU6ValidStatus.INVALID, status(forms[1]));
      Assert.Equal(PU6ValidStatus.NOTCHECKED, status(forms[2]));

      viewModel.SetActivePU6Form(forms[1].PU6Id);
      Assert.Equal("ПЕТРОВ", viewModel.CurrentPU6Form.LastName);
      Assert.Contains("Неверный формат страхового номера.", viewModel.CurrentErrorTextPU6Form);

      viewModel.SetActivePU6Form(forms[0].PU6Id);
      // A form without messages has no error text.
      Assert.Null(viewModel.CurrentErrorTextPU6Form);

      // Checked again without messages, the form is valid and its old errors are gone.
      viewModel.SetErrorMessages(new List<RuleMessage>(), new List<long> { forms[1].PU6Id });
      Assert.Equal(PU6ValidStatus.VALID, status(forms[1]));
      viewModel.SetActivePU6Form(forms[1].PU6Id);
      Assert.Null(viewModel.CurrentErrorTextPU6Form);
    }
  }
}
