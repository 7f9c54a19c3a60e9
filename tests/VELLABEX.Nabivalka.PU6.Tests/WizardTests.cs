/*
 * Checks the PU6 add/edit wizard model against a fresh database built before each test.
 * NewViewModel assembles an EditPU6ViewModel with its lookup sources and observer and fills the
 * header fields. The tests then choose professions, activity periods and monthly payments, and
 * check which lists, tariffs and steps the model offers. Two tests save a form through PU6DB, read
 * it back into a PU6ViewModel, and compare the loaded or re-edited values with what went in.
 */
using System;
using System.Linq;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.FormationPU6;
using VELLABEX.Nabivalka.PU6.ViewModel;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The add/edit wizard's model: EditPU6ViewModel with AddPU6FormObserver as FormationPU6FormManager
  /// builds them, on a fresh database made from pu6_install.sql and sample_payer.sql (accepted list of 2025-2029, journal
  /// person КОВАЛЁВ).
  /// </summary>
  public class WizardTests
  {
    /// <summary>
    /// Insurance number shared by the wizard header and the hand-built DTO, so both kinds of form
    /// belong to the same payer.
    /// </summary>
    private const string EnsuranceNum = "3150885A001PB1";

    public WizardTests()
    {
      // xUnit creates a new instance for each test, so each test gets its own fresh database and
      // saved forms do not leak between tests.
      TestDatabase.Create();
    }

    private static EditPU6ViewModel NewViewModel(int year, int quarter, PU6Type type)
    {
      var viewModel = new EditPU6ViewModel
      {
        SpecialMarkDB = new PU6SpecialMarkDB(),
        ProfessionCodeDB = new PU6ProfessionDB(),
        ActivityTypeCodeDB = new PU6ActivityTypeCodeDB(),
        PersonDB = new PersonDB(),
        ClientPersonDB = new PersonDB()
      };
      // No variable keeps the observer; the tests rely on what its constructor does to the view
      // model.
      new AddPU6FormObserver(viewModel);
      // The header fields are set after the observer is attached, so any reactions it has to Year,
      // Quarter or PU6Type run on these assignments.
      viewModel.FillDate = new DateTime(2025, 4, 10);
      viewModel.Year = year;
      viewModel.Quarter = quarter;
      viewModel.PU6Type = type;
      viewModel.Phone = "8 (017) 222-33-44";
      viewModel.EnsuranceNumber = EnsuranceNum;
      return viewModel;
    }

    private static void ChooseProfession(EditPU6ViewModel viewModel, int okrbCode)
    {
      // Single throws if no profession or more than one has this code, so a changed sample list
      // fails here instead of picking the wrong entry.
      viewModel.Profession = viewModel.ProfessionCodeDataSource.Single(p => p.Profession.Profession.OKRBCode == okrbCode).Profession;
    }

    [Fact]
    public void ChoosingAProfessionNarrowsTheMarksCodesAndTariffs()
    {
      EditPU6ViewModel viewModel = NewViewModel(2025, 1, PU6Type.Initial);

      Assert.Equal("КОВАЛЁВ", viewModel.LastName);
      Assert.Equal(6, viewModel.ProfessionCodeDataSource.Count);
      Assert.True(viewModel.ProfessionCodeAccess);
      Assert.False(viewModel.SpecialMarkAccess);

      // After this choice the test expects one special mark, a fixed activity type and a tariff of
      // 12.0.
      ChooseProfession(viewModel, 11621);
      Assert.Equal(new[] { "2.9/1/1/-/-/-/-" }, viewModel.SpecialMarkDataSource.Select(m => m.SpecialMark.SpecialMark1.SpecialMarkCode));
      Assert.Equal("ВОДОЛАЗ", viewModel.ActivityTypeCode);
      Assert.Equal(12.0m, viewModel.Tariff.Tariff);
      Assert.True(viewModel.ActivityPeriodAccess);

      // Switching profession must replace the earlier marks, codes and tariff, not add to them.
      ChooseProfession(viewModel, 19756);
      Assert.Equal(new[] { "С2/1/10/-/1/-/-" }, viewModel.SpecialMarkDataSource.Select(m => m.SpecialMark.SpecialMark1.SpecialMarkCode));
      Assert.Equal(new[] { "СПИСОК2" }, viewModel.ActivityTypeCodeDataSource.Select(c => c.ActivityTypeCode));
      Assert.Equal(6.0m, viewModel.Tariff.Tariff);
    }

    [Fact]
    public void ProfessionsOutsideTheQuarterAreOfferedOnlyToCancellingForms()
    {
      // Year 2024, quarter 4 lies outside the accepted 2025-2029 list, so an initial form is
      // offered no profession at all.
      Assert.Empty(NewViewModel(2024, 4, PU6Type.Initial).ProfessionCodeDataSource);
      Assert.Equal(6, NewViewModel(2024, 4, PU6Type.Cancel).ProfessionCodeDataSource.Count);
    }

    [Fact]
    public void AFormWithoutPhoneCannotGoToTheChargeStep()
    {
      EditPU6ViewModel viewModel = NewViewModel(2025, 1, PU6Type.Initial);
      ChooseProfession(viewModel, 19756);
      viewModel.Phone = string.Empty;

      Assert.False(viewModel.CheckPosibilityGoToChargeStep());
      // Besides the false result, the error text for the bad phone must appear among the collected
      // errors.
      Assert.Contains("Неверный формат номера телефона.", viewModel.GetAllErrors());
    }

    [Fact]
    public void ACodeWithoutExtraIndicatorsAfterADiverAsksForNone()
    {
      EditPU6ViewModel viewModel = NewViewModel(2025, 1, PU6Type.Initial);
      ChooseProfession(viewModel, 11621);
      // Choosing the first profession before the second checks that its extra indicators do not
      // remain open afterwards.
      ChooseProfession(viewModel, 19756);
      viewModel.AddActivityPeriod();
      viewModel.ActivityPeriods[0].DateFrom = new DateTime(2025, 1, 1);
      viewModel.ActivityPeriods[0].DateTo = new DateTime(2025, 3, 31);

      Assert.True(viewModel.CheckPosibilityGoToChargeStep());
      // Neither extra indicator stays open.
      Assert.False(viewModel.Extra21Access || viewModel.Extra22Access);
    }

    [Fact]
    public void AMonthWithAPaymentSumButNoContributionSumOpensAgain()
    {
      var form = new PU6DTO
      {
        PU6Type = PU6Type.Initial, Year = 2025, Quarter = 1, FillDate = new DateTime(2025, 4, 10), EnsuranceNum = EnsuranceNum,
        VELLABEXProfessionId = 101, ActivityTypeCode = "СПИСОК2"
      };
      // Month 2 is loaded into Charges[1], so charge indexes run from zero for January.
      form.Contributions.Add(new ContributionDTO { Year = 2025, Month = 2, PaymentSum = 1500m });

      var saved = new PU6ViewModel();
      saved.LoadFromDTO(new PU6DB().GetPU6Form(new PU6DB().Save(form).PU6Id));

      Assert.Equal(1500m, saved.Charges[1].PaymentSum);
      Assert.Null(saved.Charges[1].ContributionSum);
    }

    [Fact]
    public void AddedFormIsSavedAndOpensAgainForEditing()
    {
      EditPU6ViewModel viewModel = NewViewModel(2025, 1, PU6Type.Initial);
      ChooseProfession(viewModel, 19756);
      viewModel.AddActivityPeriod();
      viewModel.ActivityPeriods[0].DateFrom = new DateTime(2025, 1, 1);
      viewModel.ActivityPeriods[0].DateTo = new DateTime(2025, 1, 31);
      viewModel.AddActivityPeriod();
      viewModel.ActivityPeriods[1].DateFrom = new DateTime(2025, 2, 1);
      viewModel.ActivityPeriods[1].DateTo = new DateTime(2025, 3, 31);
      Assert.True(viewModel.CheckPosibilityGoToChargeStep());

      // Refreshes the charge rows for the chosen periods before sums are entered.
      viewModel.UpdateStatusCharges();
      viewModel.Charges[0].PaymentSum = 1500m;
      viewModel.Charges[1].PaymentSum = 1600m;
      viewModel.Charges[2].PaymentSum = 1700.50m;
      viewModel.Contribution = 288.03m;
      // The figures match the 6.0 tariff: 1700.50 × 0.06 = 102.03, and 1500 × 0.06 + 1600 × 0.06 +
      // 102.03 = 90 + 96 + 102.03 = 288.03, which the test expects in Charges[12].
      Assert.Equal(102.03m, viewModel.Charges[2].ContributionSum);
      Assert.Equal(288.03m, viewModel.Charges[12].ContributionSum);

      long id = new PU6DB().Save(viewModel.GetDTO()).PU6Id;

      var saved = new PU6ViewModel();
      saved.LoadFromDTO(new PU6DB().GetPU6Form(id));
      // Building the edit model from the loaded form must restore the profession, mark, tariff,
      // periods and sums.
      var edited = new EditPU6ViewModel(saved);
      Assert.Equal(19756, edited.Profession.Profession.OKRBCode);
      Assert.Equal("С2/1/10/-/1/-/-", edited.SpecialMark.SpecialMark1.SpecialMarkCode);
      Assert.Equal("СПИСОК2", edited.ActivityTypeCode);
      Assert.Equal(6.0m, edited.Tariff.Tariff);
      Assert.Equal(new[] { new DateTime(2025, 1, 1), new DateTime(2025, 2, 1) }, edited.ActivityPeriods.Select(p => p.DateFrom.Value));
      Assert.Equal(new decimal?[] { 1500m, 1600m, 1700.50m }, edited.Charges.Take(3).Select(c => c.PaymentSum));
      // 1500 + 1600 + 1700.50 = 4800.50.
      Assert.Equal(4800.50m, edited.PaymentSum);
      Assert.Equal(288.03m, edited.Contribution);
      Assert.Equal("КОВАЛЁВ", edited.LastName);
    }
  }
}
