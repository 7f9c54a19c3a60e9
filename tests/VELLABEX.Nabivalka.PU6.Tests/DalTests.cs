/*
 * Tests the PU6 data access classes against a SQLite database that the constructor rebuilds before
 * every test, because xUnit makes a new class instance for each test method. Most tests save a
 * form from NewForm through PU6DB and read it back through the form, operative filter, pack,
 * period and contribution readers, to check that child rows follow the form on save, edit and
 * delete. Other tests cover persons, payers, reference lookups and copying a table with its ids.
 * Some tests first change the database directly with SQL to set up cases that the DAL methods do
 * not create.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The SQLite data access of the jobs, on a fresh database made from pu6_install.sql and sample_payer.sql. Forms are
  /// built the way PU6ViewModel.GetDTO builds them (profession 101 of tblVELLABEXProfession, the
  /// person КОВАЛЁВ of the seeded journal).
  /// </summary>
  public class DalTests
  {
    /// <summary>
    /// These are shared by NewForm, Period and the assertions, so a read-back value can be compared
    /// with the exact value that was saved.
    /// </summary>
    private const string EnsuranceNum = "3150885A001PB1";
    private const string Mark = "С2/1/10/-/1/-/-";

    private readonly PU6DB pu6DB = new PU6DB();

    public DalTests()
    {
      // The rebuild lets each test rely on starting ids, such as the first saved form getting
      // PU6Id 1, and on the seeded rows being present.
      TestDatabase.Create();
    }

    /// <summary>
    /// Builds an unsaved form whose totals agree with its monthly contributions: 1500.50 at tariff
    /// 6.0 gives 90.03 a month, and three months give 4501.50 paid and 270.09 in contributions.
    /// </summary>
    private static PU6DTO NewForm()
    {
      var pu6 = new PU6DTO
      {
        PU6Type = PU6Type.Initial,
        Year = 2025,
        Quarter = 1,
        FillDate = new DateTime(2025, 4, 10),
        EnsuranceNum = EnsuranceNum,
        LName = "КОВАЛЁВ",
        FName = "ДМИТРИЙ",
        MName = "СЕРГЕЕВИЧ",
        PUPId = 1,
        Phone = "8 (017) 222-33-44",
        ActivityTypeCode = "СПИСОК2",
        Tariff = 6.0m,
        VELLABEXProfessionId = 101,
        IsOKRB = false,
        ProfessionCode = 19756,
        ProfessionSubCode = 1,
        ProfessionDetailId = 1,
        SpecialMark1 = Mark,
        PaymentSum = 4501.50m,
        ContributionSum = 270.09m,
        Contribution = 270.09m
      };
      // The two periods leave a gap of some days between them, so the form holds two separate
      // periods rather than one.
      pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2025, 1, 1), new DateTime(2025, 2, 14)));
      pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2025, 2, 20), new DateTime(2025, 3, 31)));
      for (int month = 1; month <= 3; month++)
        pu6.Contributions.Add(new ContributionDTO { Year = 2025, Month = month, PaymentSum = 1500.50m, ContributionSum = 90.03m, Tariff = 6.0m });
      // The count fields are set after the lists are filled, so they match the number of periods
      // and contributions saved with the form.
      pu6.ActivityPeriodCount = pu6.ActivityPeriods.Count;
      pu6.ContributionCount = pu6.Contributions.Count;
      return pu6;
    }

    /// <summary>
    /// Each period copies its PUPId, activity type and special mark from the form. Extra1 is set to
    /// 12 and Extra2 is left unset, and the first test expects Extra2 to come back as BaseDTO's
    /// null value.
    /// </summary>
    private static ActivityPeriodDTO Period(PU6DTO pu6, DateTime from, DateTime to)
    {
      return new ActivityPeriodDTO(pu6)
      {
        PUPId = pu6.PUPId,
        DateFrom = from,
        DateTo = to,
        ActivityTypeCode = pu6.ActivityTypeCode,
        SpecialMark1 = pu6.SpecialMark1,
        VELLABEXProfessionId = 101,
        ProfessionCodeText = "19756",
        ProfessionCode = 19756,
        ProfessionSubCode = 1,
        ProfessionDetailCode = 1,
        ProfessionDetailId = 1,
        Extra1 = 12
      };
    }

    /// <summary>
    /// Tests pass only the criteria they check. The call with every default is expected to return
    /// the saved form, so a null, zero, default date or Undefined argument stands for no condition.
    /// </summary>
    private List<PU6DTO> OperativeFilter(string ensuranceNum = null, string lastName = null, int quarter = 0, int year = 0,
      string activityTypeCode = null, decimal tariff = 0, DateTime fillDate = default(DateTime), PU6Type type = PU6Type.Undefined)
    {
      return pu6DB.GetPU6FormsByOperativeFilter(ensuranceNum, lastName, quarter, year, activityTypeCode, tariff, fillDate, type);
    }

    [Fact]
    public void SavedFormIsReadBackWithItsPeriodsAndContributions()
    {
      // Save returns the form with its new id, which is 1 in the fresh database.
      PU6DTO saved = pu6DB.Save(NewForm());

      Assert.Equal(1, saved.PU6Id);
      PU6DTO read = pu6DB.GetPU6Form(saved.PU6Id);
      Assert.Equal(PU6Type.Initial, read.PU6Type);
      Assert.Equal(2025, read.Year);
      Assert.Equal(1, read.Quarter);
      Assert.Equal(new DateTime(2025, 4, 10), read.FillDate);
      Assert.Equal(EnsuranceNum, read.EnsuranceNum);
      Assert.Equal("КОВАЛЁВ", read.LName);
      Assert.Equal("СПИСОК2", read.ActivityTypeCode);
      Assert.Equal(6.0m, read.Tariff);
      Assert.Equal(4501.50m, read.PaymentSum);
      Assert.Equal(270.09m, read.Contribution);
      Assert.Equal(Mark, read.SpecialMark1);
      Assert.False(read.IsOKRB);
      Assert.Equal(101, read.VELLABEXProfessionId);
      // NewForm sets neither ProfessionDTO nor Person, so the reader is expected to fill both:
      // profession 101 and the seeded person with id 1.
      Assert.Equal(101, read.ProfessionDTO.ProfessionID);
      Assert.Equal(1, read.ProfessionDetailCode);
      Assert.Equal(1, read.Person.PersonId);

      // Periods and contributions are expected back in the order they were saved.
      Assert.Equal(new[] { new DateTime(2025, 1, 1), new DateTime(2025, 2, 20) }, read.ActivityPeriods.Select(p => p.DateFrom));
      Assert.Equal(new[] { new DateTime(2025, 2, 14), new DateTime(2025, 3, 31) }, read.ActivityPeriods.Select(p => p.DateTo));
      Assert.All(read.ActivityPeriods, p =>
      {
        Assert.Equal(saved.PU6Id, p.PU6Id);
        Assert.Equal("СПИСОК2", p.ActivityTypeCode);
        Assert.Equal(Mark, p.SpecialMark1);
        Assert.Equal(101, p.VELLABEXProfessionId);
        Assert.Equal(12, p.Extra1);
        Assert.True(BaseDTO.IsNullValue(p.Extra2));
      });

      Assert.Equal(new[] { 1, 2, 3 }, read.Contributions.Select(c => c.Month));
      Assert.All(read.Contributions, c =>
      {
        Assert.Equal(saved.PU6Id, c.PU6Id);
        Assert.Equal(1500.50m, c.PaymentSum);
        Assert.Equal(90.03m, c.ContributionSum);
        Assert.Equal(6.0m, c.Tariff);
      });
    }

    [Fact]
    public void SavingAnEditedFormUpdatesItAndReplacesItsPeriodsAndContributions()
    {
      // The edited copy keeps the stored id, so Save should update that row and not insert a new
      // one. The last assertion checks this by expecting a single unpacked form.
      long id = pu6DB.Save(NewForm()).PU6Id;
      PU6DTO edited = NewForm();
      edited.PU6Id = id;
      edited.Quarter = 2;
      // Removing the second period and the third contribution checks that the child rows are
      // replaced, leaving 1 and 2, and not added to the old 2 and 3.
      edited.ActivityPeriods.RemoveAt(1);
      edited.Contributions.RemoveAt(2);

      Assert.Equal(id, pu6DB.Save(edited).PU6Id);

      PU6DTO read = pu6DB.GetPU6Form(id);
      Assert.Equal(2, read.Quarter);
      Assert.Single(read.ActivityPeriods);
      Assert.Equal(2, read.Contributions.Count);
      Assert.Single(pu6DB.GetUnpackPU6Forms());
    }

    [Fact]
    public void OperativeFilterFindsTheUnpackedFormByEachField()
    {
      PU6DTO saved = pu6DB.Save(NewForm());

      Assert.Equal(saved.PU6Id, Assert.Single(OperativeFilter()).PU6Id);
      // Every criterion is given at once. The number, surname and activity type are only the
      // beginnings of the stored values and are still expected to match.
      Assert.Single(OperativeFilter(ensuranceNum: "3150885", lastName: "КОВАЛ", quarter: 1, year: 2025,
        activityTypeCode: "СПИС", tariff: 6.0m, fillDate: new DateTime(2025, 4, 10), type: PU6Type.Initial));
      // Ё and Е are one letter for the surname filter.
      Assert.Single(OperativeFilter(lastName: "КОВАЛЕВ"));

      // Each criterion that differs from the stored form is expected to exclude it on its own.
      Assert.Empty(OperativeFilter(quarter: 2));
      Assert.Empty(OperativeFilter(tariff: 9.0m));
      Assert.Empty(OperativeFilter(fillDate: new DateTime(2025, 4, 11)));
      Assert.Empty(OperativeFilter(type: PU6Type.Correct));
      Assert.Empty(OperativeFilter(ensuranceNum: "4230790"));
    }

    [Fact]
    public void RemovedFormIsGoneWithItsPeriodsAndContributions()
    {
      PU6DTO saved = pu6DB.Save(NewForm());

      // Remove returns true, and its child rows must be gone as well, as checked through their own
      // readers.
      Assert.True(pu6DB.Remove(saved.PU6Id));

      Assert.Null(pu6DB.GetPU6Form(saved.PU6Id));
      Assert.Empty(OperativeFilter());
      Assert.Empty(new ActivityPeriodDB().GetActivityPeriods(saved));
      Assert.Empty(new ContributionDB().GetContributions(saved.PU6Id));
    }

    [Fact]
    public void SavedPackTakesItsFormsOutOfTheOperativeListAndRemovingItDeletesThem()
    {
      PU6DTO form = pu6DB.Save(NewForm());
      // The payer is read instead of built, so the pack's PayerId, UNN and name match a stored
      // row.
      VELLABEXPayerDTO payer = new PayerDB().GetPayer(int.MinValue);
      var pack = new PackDTO
      {
        PU6PackId = 7,
        PackNum = 7,
        PayerId = payer.PayerId,
        UNN = payer.UNP.ToString(),
        PayerName = payer.ShortName,
        PU6Type = PU6Type.Initial,
        Year = 2025,
        Quarter = 1,
        PU6Count = 1,
        CreationDate = new DateTime(2025, 4, 15)
      };
      // PU6Count is 1 to match the single form added here.
      pack.AddPU6(form);
      var packDB = new PackDB();

      packDB.SavePacks(new List<PackDTO> { pack });

      // After SavePacks the form leaves the operative list. It is found only through its pack,
      // with PU6PackId and PayerId set from the pack.
      Assert.Empty(OperativeFilter());
      PU6DTO packed = Assert.Single(pu6DB.GetPU6Forms(7));
      Assert.Equal(form.PU6Id, packed.PU6Id);
      Assert.Equal(7, packed.PU6PackId);
      Assert.Equal(payer.PayerId, packed.PayerId);
      Assert.Equal(new List<long> { 7 }, packDB.GetAllPackNums());
      Assert.Equal(PU6Type.Initial, packDB.GetPack(7).PU6Type);

      // RemovePack deletes the pack's forms too, so the form read by its id returns null
      // afterwards.
      Assert.True(packDB.RemovePack(7));

      Assert.Null(packDB.GetPack(7));
      Assert.Null(pu6DB.GetPU6Form(form.PU6Id));
    }

    [Fact]
    public void PersonIsSavedAndAnotherWithTheSameInsuranceNumberIsRefused()
    {
      var personDB = new PersonDB();
      var person = new PersonDTO { EnsuranceNumber = "3010185A001PB3", LastName = "ИВАНОВ", FirstName = "ИВАН", MiddleName = "ИВАНОВИЧ" };

      Assert.True(personDB.SavePerson(person));

      PersonDTO saved = personDB.GetPersonByEnsuranceNumber("3010185A001PB3");
      Assert.Equal("ИВАНОВ", saved.LastName);
      // Changing the stored person under its own number is allowed.
      saved.FirstName = "ИГОРЬ";
      Assert.True(personDB.SavePerson(saved));
      Assert.Equal("ИГОРЬ", personDB.GetPersonByEnsuranceNumber("3010185A001PB3").FirstName);

      // This number differs from the saved one only in letter case and is still expected to be
      // refused, so the check ignores case.
      var duplicate = new PersonDTO { EnsuranceNumber = "3010185a001pb3", LastName = "ПЕТРОВ", FirstName = "ПЁТР" };
      var refused = Assert.Throws<DuplicatedEnsuranceNumException>(() => personDB.SavePerson(duplicate));
      Assert.Equal(saved.PersonId, refused.ExistingPerson.PersonId);
      // The count of 4 is the seeded persons plus the one saved here, so the refused person was
      // not added.
      Assert.Equal(4, personDB.GetPersons().Count);
    }

    [Fact]
    public void TableCopiedWithItsIdsNumbersANewRowPastThem()
    {
      // The DAL connection is closed before the database file is copied and opened through
      // separate connections.
      BaseDB.CloseConnection();
      File.Copy("pu6.sqlite3", "source.sqlite3", true);
      // In the copy, the seeded person ids 1, 2 and 3 become 1 and 7, so the table to be copied
      // has a gap and a higher top id.
      TestDatabase.Execute("source.sqlite3", "DELETE FROM tblPU6Person WHERE personId = 2; UPDATE tblPU6Person SET personId = 7 WHERE personId = 3;");
      using (var source = new SQLiteConnection("Data Source=source.sqlite3"))
      using (var target = new SQLiteConnection("Data Source=pu6.sqlite3"))
      {
        source.Open();
        target.Open();
        // Copies tblPU6Person from the changed copy into the test database, keeping the source
        // ids.
        new DictionaryRefresherSqlCeFromSqlCe().UpdateTablesWithAutoIncrementId(new[] { "tblPU6Person" }, source, target);
      }

      var personDB = new PersonDB();
      // The target now holds the source rows with their ids, 1 and 7. The next insert is expected
      // to get 8, past the highest copied id, and not the next number after the row count.
      Assert.Equal(new[] { 1L, 7L }, personDB.GetPersons().Select(p => p.PersonId).OrderBy(id => id));
      Assert.True(personDB.SavePerson(new PersonDTO { EnsuranceNumber = "3010185A001PB3", LastName = "ИВАНОВ", FirstName = "ИВАН" }));
      Assert.Equal(8L, personDB.GetPersonByEnsuranceNumber("3010185A001PB3").PersonId);
    }

    [Fact]
    public void SavedPayerIsReadBack()
    {
      var payerDB = new PayerDB();
      VELLABEXPayerDTO payer = payerDB.GetPayer(int.MinValue);
      payer.ShortName = "ОАО \"Белгидрострой-2\"";
      payer.FSZNRegDate = new DateTime(1999, 1, 5);
      payer.GosRegDate = new DateTime(1998, 12, 30);
      // Several kinds of fields are changed at once (text with quotes, two dates and a flag) to
      // check that each one survives a save and read.
      payer.DoNotCheckRegAndLiqDates = 1;

      Assert.True(payerDB.SavePayer(payer));

      VELLABEXPayerDTO read = payerDB.GetPayer(int.MinValue);
      Assert.Equal("ОАО \"Белгидрострой-2\"", read.ShortName);
      Assert.Equal(new DateTime(1999, 1, 5), read.FSZNRegDate);
      Assert.Equal(new DateTime(1998, 12, 30), read.GosRegDate);
      Assert.Equal(1, read.DoNotCheckRegAndLiqDates);
    }

    [Fact]
    public void ValidationLookupsFindTheReferenceRowsByTheirCodes()
    {
      // The relation for special mark 2 and profession 101 exists in the seeded data. The pair 4
      // and 101 has none, and the lookup is expected to return null instead of throwing.
      Period relation = new SpecialMarkDB().GetProfessionToSpMarkRelationPeriod(2, 101);
      Assert.Equal(new DateTime(2009, 1, 1), relation.DateFrom);
      Assert.Null(new SpecialMarkDB().GetProfessionToSpMarkRelationPeriod(4, 101));

      // A profession detail is found by both codes together: the pair 2 and 2 exists, while 2 and
      // 1 gives null.
      Assert.Equal("ведущий", new ProfessionDetailDB().GetProfessionDetail(2, 2).ProfessionDetailName);
      Assert.Null(new ProfessionDetailDB().GetProfessionDetail(2, 1));
    }

    [Fact]
    public void RowCancelledInTwoReportsIsLoadedInItsNewestVersion()
    {
      // Row 6 of report 1 gets a cancel date, and report 2 is added with its own version of row 6
      // that has a later cancel date. LoadRow(6) is expected to return the version from report 2.
      BaseDB.ExecuteNonQuery("UPDATE tblVELLABEXReportRow SET cancelDate = '2025-06-30 00:00:00' WHERE ppsReportRowId = 6;" +
        "INSERT INTO tblVELLABEXReport (ppsReportId, payerId, startDate, ppsReportNum, isClosed) VALUES (2, 100123, '2025-07-01 00:00:00', 2, 0);" +
        "INSERT INTO tblVELLABEXReportRow (ppsReportRowId, orderNum, okrbCode, activityTypeCode, tariff, ppsProfessionId, ppsReportId, beginDate, endDate, rowType, cancelDate) " +
        "VALUES (6, 1, 17531, 'ПОЛЕФАКТ', 3.0, 105, 2, '2025-07-01 00:00:00', '2029-12-31 00:00:00', 'UPDATE', '2025-09-30 00:00:00');");

      VELLABEXRowDTO row = new VELLABEXRowDB().LoadRow(6);

      Assert.Equal(2, row.ReportId);
      Assert.Equal(new DateTime(2025, 9, 30), row.CancelDate);
    }

    [Fact]
    public void ReportRowsAreReadWithTheirProfessionDetailLookedUpMeanwhile()
    {
      // Report 1 holds six seeded rows. The detail code of the row with ProfessionDetailId 2 is
      // expected to be filled in as the rows are read.
      List<VELLABEXRowDTO> rows = new VELLABEXRowDB().LoadReportRows(1);

      Assert.Equal(6, rows.Count);
      Assert.Equal(1, rows.Single(row => row.ProfessionDetailId == 2).ProfessionDetailCode);
    }
  }
}
