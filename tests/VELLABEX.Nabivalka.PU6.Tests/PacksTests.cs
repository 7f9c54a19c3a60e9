/*
 * Checks how FormationPack groups forms into packs, numbers them and turns them into PackDTO rows,
 * and what PU6PackUnloader writes to disk. Each test gets a freshly built database, because xUnit
 * makes a new instance of this class for every test and the constructor rebuilds it. The forms
 * come from NewForm. GetPreviewSplitOnPacks takes a starting number and gives preview rows that a
 * test may renumber. FormatePack then turns those rows into PackDTO rows, which the last test
 * passes to the unloader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.ViewModel;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// Packs: FormationPack's split and numbering against the packs already saved (numbers 1, 2 and
  /// 6), and the pack file PU6PackUnloader writes. The payer and the payment data are the seeded
  /// rows of sample_payer.sql.
  /// </summary>
  public class PacksTests
  {
    private readonly FormationPack formationPack = new FormationPack();

    public PacksTests()
    {
      // The database must be rebuilt first, because SavePacks writes into the file that Create
      // deletes and recreates.
      TestDatabase.Create();
      // These packs belong to an earlier year, yet later tests still refuse their numbers, so a
      // saved number blocks reuse whatever the period.
      new PackDB().SavePacks(new[] { 1, 2, 6 }.Select(num => new PackDTO
      {
        PU6PackId = num,
        PackNum = num,
        PU6Type = PU6Type.Initial,
        Year = 2024,
        Quarter = 4
      }).ToList());
    }

    /// <summary>
    /// The contribution is always 6 percent of the payment, so the default 1000 gives 60 for both
    /// ContributionSum and Contribution.
    /// </summary>
    private static PU6DTO NewForm(PU6Type type, int quarter = 1, decimal paymentSum = 1000m)
    {
      return new PU6DTO
      {
        PU6Type = type,
        Year = 2025,
        Quarter = quarter,
        PaymentSum = paymentSum,
        ContributionSum = paymentSum * 0.06m,
        Contribution = paymentSum * 0.06m
      };
    }

    [Fact]
    public void FormsAreSplitByTypeYearAndQuarterAndNumberedInTheFirstFreeRange()
    {
      // Gives two Initial forms in quarter 1, two Correct forms and one InitialDebitor form, which
      // should join the quarter 1 Initial pack.
      var forms = new List<PU6DTO>
      {
        NewForm(PU6Type.Initial), NewForm(PU6Type.Correct), NewForm(PU6Type.InitialDebitor), NewForm(PU6Type.Initial, 2), NewForm(PU6Type.Correct)
      };

      List<DgvFormationPackViewModel> packs = formationPack.GetPreviewSplitOnPacks(1, forms);

      // The debtor form goes with its main type; three packs need the free numbers 3-5.
      Assert.Equal(new[] { "И/1/2", "К/1/2", "И/2/1" }, packs.Select(p => p.PU6TypeString + "/" + p.Quarter + "/" + p.PU6Count));
      // Numbers 1 and 2 are saved, so the three packs take 3, 4 and 5; the saved 6 is never
      // reached.
      Assert.Equal(new int?[] { 3, 4, 5 }, packs.Select(p => p.NumberPack));
      // The first pack keeps the forms in input order; forms[3] is in quarter 2, so it lands in
      // the third pack.
      Assert.Equal(new[] { forms[0], forms[2] }, packs[0].PU6Forms);
      // A start of 7 lies above every saved number, so the first pack takes 7 itself.
      Assert.Equal(7, formationPack.GetPreviewSplitOnPacks(7, forms).First().NumberPack);
    }

    [Fact]
    public void PackTakesAtMost200Forms()
    {
      List<PU6DTO> forms = Enumerable.Range(0, 201).Select(i => NewForm(PU6Type.Appointment)).ToList();

      List<DgvFormationPackViewModel> packs = formationPack.GetPreviewSplitOnPacks(7, forms);

      // The 201st form of the same type, year and quarter opens a second pack, so the counts are
      // 200 and 1.
      Assert.Equal(new[] { 200, 1 }, packs.Select(p => p.PU6Count));
      Assert.Equal(new int?[] { 7, 8 }, packs.Select(p => p.NumberPack));
    }

    [Fact]
    public void RenumberingRefusesTheNumberOfAnotherPackOrOfASavedPack()
    {
      // The preview gives an Initial pack numbered 3 and a Correct pack numbered 4.
      List<DgvFormationPackViewModel> packs = formationPack.GetPreviewSplitOnPacks(1, new List<PU6DTO> { NewForm(PU6Type.Initial), NewForm(PU6Type.Correct) });

      // 4 belongs to the other previewed pack and 6 to a saved one; 9 is free, so only that move
      // is allowed.
      Assert.False(formationPack.IsRenumberPackNum(3, 4, packs));
      Assert.False(formationPack.IsRenumberPackNum(3, 6, packs));
      Assert.True(formationPack.IsRenumberPackNum(3, 9, packs));
    }

    [Fact]
    public void FormattedPacksCarryTheirNumberPayerTotalsAndThePaymentDataOfTheirTypes()
    {
      List<DgvFormationPackViewModel> packs = formationPack.GetPreviewSplitOnPacks(1, new List<PU6DTO>
      {
        NewForm(PU6Type.Initial, 1, 1000m), NewForm(PU6Type.Initial, 1, 500.50m), NewForm(PU6Type.Cancel, 1, BaseDTO.Decimal_NullValue)
      });
      // The Cancel pack is moved to the free number 9, and the Initial pack keeps 3.
      packs[1].NumberPack = 9;

      List<PackDTO> result = formationPack.FormatePack(packs);

      PackDTO initial = result[0];
      Assert.Equal(3, initial.PackNum);
      Assert.Equal(3, initial.PU6PackId);
      Assert.Equal(100123, initial.PayerId);
      Assert.Equal("190123456", initial.UNN);
      Assert.Equal(2, initial.PU6Count);
      // The totals are summed from the forms: 1000 + 500.50 = 1500.50 and 60 + 30.03 = 90.03.
      Assert.Equal(1500.50m, initial.PaymentSum);
      Assert.Equal(90.03m, initial.Contribution);
      // PayedYear and ASURPaidMonth3 do not come from the forms; they come from the seeded payment
      // data.
      Assert.Equal(14652.55m, initial.PayedYear);
      Assert.Equal(4890.15m, initial.ASURPaidMonth3);

      PackDTO cancel = result[1];
      Assert.Equal(9, cancel.PackNum);
      // The Cancel pack's forms carry no payment, so its sums stay at the null sentinel.
      Assert.True(BaseDTO.IsNullValue(cancel.PaymentSum));
      Assert.True(BaseDTO.IsNullValue(cancel.PayedYear));
    }

    [Fact]
    public void FormattingRefusesASavedNumberAndATypeWithoutPaymentData()
    {
      List<DgvFormationPackViewModel> packs = formationPack.GetPreviewSplitOnPacks(1, new List<PU6DTO> { NewForm(PU6Type.Initial) });
      packs[0].NumberPack = 6;
      // A saved number is refused with this exact message.
      Assert.Equal("Invalid Pack Number", Assert.Throws<Exception>(() => formationPack.FormatePack(packs)).Message);

      packs[0].NumberPack = 3;
      packs[0].Year = 2024;
      // A free number with the year moved to 2024 still throws; only the exception type is checked
      // here.
      Assert.Throws<Exception>(() => formationPack.FormatePack(packs));
    }

    [Fact]
    public void UnloadedFileIsNamedByPayerAndPackNumberAndHoldsThePackTextInWindows1251()
    {
      PU6DTO form = NewForm(PU6Type.InitialDebitor, 1, 1500.50m);
      form.EnsuranceNum = "3150885A001PB1";
      form.LName = "КОВАЛЁВ";
      form.FName = "ДМИТРИЙ";
      form.MName = "СЕРГЕЕВИЧ";
      form.Tariff = 6m;
      form.FillDate = new DateTime(2025, 4, 10);
      form.ActivityTypeCode = "СПИСОК2";
      form.ProfessionCode = 19756;
      form.ProfessionSubCode = 1;
      form.SpecialMark1 = "С2/1/10/-/1/-/-";
      form.ActivityPeriods.Add(new ActivityPeriodDTO(form) { DateFrom = new DateTime(2025, 1, 1), DateTo = new DateTime(2025, 3, 31), ActivityTypeCode = "СПИСОК2", ProfessionCode = 19756, Extra1 = 12 });
      form.Contributions.Add(new ContributionDTO { Year = 2025, Month = 2, PaymentSum = 1000m, ContributionSum = 60m, Tariff = 6m });
      // The months are added in the order 2, 1, but the file lists month 1 first.
      form.Contributions.Add(new ContributionDTO { Year = 2025, Month = 1, PaymentSum = 500.50m, ContributionSum = 30.03m, Tariff = 6m });
      List<PackDTO> packs = formationPack.FormatePack(formationPack.GetPreviewSplitOnPacks(1, new List<PU6DTO> { form }));
      // A unique folder is used so that the single-file assertion sees only this run's output.
      string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "packs_test_" + Guid.NewGuid().ToString("N"))).FullName;

      // The unloader ends with an information box; a timer of this thread closes it.
      var timer = new Timer { Interval = 300 };
      // OpenForms is copied with ToList before closing, because closing a form changes the
      // collection being enumerated.
      timer.Tick += (sender, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().ToList()) box.Close(); };
      timer.Start();
      // The unloader is found by its full name in FormationPack's assembly, and its static
      // UnloadPacks is invoked with a null target; the boxed result is compared as an object.
      object unloaded = typeof(FormationPack).Assembly.GetType("VELLABEX.Nabivalka.PU6.Utils.PU6PackUnloader")
        .GetMethod("UnloadPacks").Invoke(null, new object[] { packs, folder });
      timer.Dispose();

      Assert.Equal(true, unloaded);
      // The name holds the payer id 100123 and the pack number padded to 00003.
      string file = Path.Combine(folder, "pp600010012300003.txt");
      Assert.Equal(new[] { file }, Directory.GetFiles(folder));
      // The pack header line carries the day of unloading, so the expected text is built with
      // today's date.
      string today = DateTime.Today.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
      // The file has a header line, a form line, a period line and one line per contribution, ends
      // lines with CRLF and writes decimals with a dot and two places.
      Assert.Equal(
        "3;100123;190123456;ОАО \"Белгидрострой\";И;2025;1;1500.50;90.03;90.03;1;" + today + ";14652.55;4850.00;4912.40;4890.15\r\n" +
        "ИЛ;3150885A001PB1;КОВАЛЁВ;ДМИТРИЙ;СЕРГЕЕВИЧ;2025;1;6.00;1500.50;90.03;90.03;1;2;10.04.2025;;СПИСОК2;;;С2/1/10/-/1/-/-;;19756;1;0\r\n" +
        "01.01.2025;31.03.2025;СПИСОК2;;19756;;;;0;;;12;\r\n" +
        "2025;1;500.50;30.03;6.00\r\n" +
        "2025;2;1000.00;60.00;6.00\r\n",
        File.ReadAllText(file, Encoding.GetEncoding("windows-1251")));
      Directory.Delete(folder, true);
    }
  }
}
