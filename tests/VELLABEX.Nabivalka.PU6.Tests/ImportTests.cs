/*
 * Builds import inputs on disk and runs the program's import and upgrade code on them, then reads
 * the results back through the DB classes. The inputs are data packages (protobuf .bin files
 * zipped into package.zip), report databases copied from the test database, and test databases set
 * back to version 2.5. Each test starts from TestDatabase.Create. Dispose closes the shared BaseDB
 * connection and clears the SQLite pools, so no open handle keeps the database file in use when
 * the next test recreates it. Tests that change database files directly call
 * BaseDB.CloseConnection first. A package is written to a "package" folder, zipped, and the folder
 * is deleted; ZipBuddy then extracts it and SqLiteDataWriter writes it into the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Ionic.Zip;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.Protobuf;
using VELLABEX.Domain.Protobuf.ProtoModel;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;
using VELLABEX.Nabivalka.PU6.Forms;
using VELLABEX.Nabivalka.PU6.Utils;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// Data package import (ZipBuddy + SqLiteDataWriter), report file import (ReportsCopier) and the
  /// upgrade of an older database on start (DatabaseChecking), on files in the test folder.
  /// </summary>
  public class ImportTests : IDisposable
  {
    /// <summary>
    /// Differs from the test database's payer 100123, so the tests can tell whether the package's
    /// payer replaced it.
    /// </summary>
    private const int PackagePayerId = 200555;

    public ImportTests()
    {
      TestDatabase.Create();
    }

    public void Dispose()
    {
      // Closing the shared connection and clearing the pools releases the file, so the next test
      // can replace or delete it.
      BaseDB.CloseConnection();
      SQLiteConnection.ClearAllPools();
    }

    #region Data package

    private static void Bin<T>(List<T> list, bool hist = false)
    {
      // Example: a List<tblPU6> with hist true is written to package/tblPU6_Hist.bin; without hist
      // it goes to package/tblPU6.bin.
      ProtobufHelper.SerializeFile(Path.Combine("package", typeof(T).Name + (hist ? "_Hist" : "") + ".bin"), list);
    }

    private static tblPU6 Form(long id, long? packId, string ensuranceNum, string lName)
    {
      // PupId takes the form id, and Tariff 6.04 is read back as 6.0 in the package test.
      return new tblPU6
      {
        PU6Id = id, PU6PackId = packId, Pupid = id, PU6Type = "И", PayerId = PackagePayerId, EnsuranceNum = ensuranceNum, LName = lName,
        FName = "ИВАН", MName = "ИВАНОВИЧ", Year = 2025, Quarter = 1, Tariff = 6.04m, PaymentSum = 1500.50m, ContributionSum = 90.03m,
        Contribution = 90.03m, ActivityPeriodCount = 1, ContributionCount = 1, FillDate = new DateTime(2025, 4, 10), ActivityTypeCode = "СПИСОК2",
        VELLABEXProfessionId = 101, SpecialMark1 = "С2/1/10/-/1/-/-", ProfessionCode = 19756, ProfessionSubCode = 1, IsOKRB = 1
      };
    }

    /// <summary>
    /// The .bin files of a package; the payer file holds the given payers (the reader wants one).
    /// </summary>
    private static string MakePackage(params TBLPAYER[] payers)
    {
      // Two persons whose insurance numbers and last names match forms 1 and 2 of the package.
      return MakePackage(new List<TBLPU6PERSON>
      {
        new TBLPU6PERSON { PersonId = 1, EnsuranceNum = "3150885A001PB1", LName = "КОВАЛЁВ", FName = "ИВАН", MName = "ИВАНОВИЧ" },
        new TBLPU6PERSON { PersonId = 2, EnsuranceNum = "4230790M014PB4", LName = "ЖУКОВСКАЯ", FName = "ИВАН", MName = "ИВАНОВИЧ" }
      }, payers);
    }

    private static string MakePackage(List<TBLPU6PERSON> persons, params TBLPAYER[] payers)
    {
      // Bin writes into this folder, which is zipped and then removed below.
      Directory.CreateDirectory("package");
      // The caller decides how many payers are written, so a test can build a package the writer
      // must refuse.
      Bin(payers.ToList());
      Bin(new List<TBLAVERAGESALARY> { new TBLAVERAGESALARY { Year = 2025, Month = 1, Value = 2291.70m } });
      Bin(new List<TBLPPSREPORT> { new TBLPPSREPORT { VELLABEXReportId = 7, PayerId = PackagePayerId, StartDate = new DateTime(2025, 1, 1), VELLABEXReportNum = 1, IsClosed = 0 } });
      Bin(new List<TBLPPSREPORTROW>
      {
        new TBLPPSREPORTROW { VELLABEXReportRowId = 71, OrderNum = 1, OKRBCode = 19756, ActivityTypeCode = "СПИСОК2", Tariff = 6.04f, VELLABEXProfessionId = 101,
          VELLABEXReportId = 7, VELLABEXProfessionName = "Электрогазосварщик", PayerId = PackagePayerId, SubCode = 1, WorkPlacesAmount = 3,
          BeginDate = new DateTime(2025, 1, 1), EndDate = new DateTime(2029, 12, 31), RowType = "INSERT", ComplexDoctorCode = "0", IsOKRBProfession = false }
      });
      Bin(new List<TblVELLABEXReply> { new TblVELLABEXReply { VELLABEXReplyId = 7, VELLABEXReportId = 7, VELLABEXStatus = 5, PayerId = PackagePayerId, FormDate = new DateTime(2024, 12, 10) } });
      Bin(new List<TBLPPSREPLYMESSAGE>());
      Bin(new List<TBLPU6PACK> { new TBLPU6PACK { PU6PackId = 1, PackNum = 1, PayerId = PackagePayerId, PU6Type = "И", Year = 2025, Quarter = 1, PU6Count = 1 } });
      Bin(new List<TBLASURPAID>());
      // Form 1 belongs to pack 1 and goes in the main file; form 2 has no pack and goes in the
      // history file.
      Bin(new List<tblPU6> { Form(1, 1, "3150885A001PB1", "КОВАЛЁВ") });
      Bin(new List<tblPU6> { Form(2, null, "4230790M014PB4", "ЖУКОВСКАЯ") }, true);
      Bin(new List<TBLPU6ACTIVITYPERIOD> { new TBLPU6ACTIVITYPERIOD { PU6AId = 1, PU6Id = 1, DateFrom = new DateTime(2025, 1, 1), DateTo = new DateTime(2025, 3, 31), ActivityTypeCode = "СПИСОК2", VELLABEXProfessionId = 101, IsOKRB = 0 } });
      Bin(new List<TBLPU6ACTIVITYPERIOD> { new TBLPU6ACTIVITYPERIOD { PU6AId = 2, PU6Id = 2, DateFrom = new DateTime(2025, 1, 1), DateTo = new DateTime(2025, 3, 31), ActivityTypeCode = "СПИСОК2", VELLABEXProfessionId = 101, IsOKRB = 0 } }, true);
      Bin(new List<TBLPU6CONTRIBUTION> { new TBLPU6CONTRIBUTION { PU6CId = 1, PU6Id = 1, Year = 2025, Month = 1, PaymentSum = 1500.50m, ContributionSum = 90.03m, Tariff = 6.04f } });
      Bin(new List<TBLPU6CONTRIBUTION> { new TBLPU6CONTRIBUTION { PU6CId = 2, PU6Id = 2, Year = 2025, Month = 1, PaymentSum = 1500.50m, ContributionSum = 90.03m, Tariff = 6.04f } }, true);
      Bin(persons);

      // Any zip left by an earlier call is deleted before the new one is saved.
      File.Delete("package.zip");
      using (var zip = new ZipFile())
      {
        zip.AddDirectory("package");
        zip.Save("package.zip");
      }
      // The source folder is deleted so the next MakePackage starts empty, and a leftover "temp"
      // folder is cleared before extraction.
      Directory.Delete("package", true);
      if (Directory.Exists("temp"))
        Directory.Delete("temp", true);
      return "package.zip";
    }

    private static TBLPAYER Payer()
    {
      // UNP is a string here, but the package test reads it back as the number 191234567.
      return new TBLPAYER { PayerId = PackagePayerId, UNP = "191234567", cShortName = "ООО \"Полесье-Сталь\"", DoNotCheckRegAndLiqDates = 0, cPayerStateCode = 1 };
    }

    [Fact]
    public void PackageReplacesPayerReportsFormsAndPersons()
    {
      ZipBuddy.ExtractZipToTempFolder(MakePackage(Payer()));
      // Runs after extraction and writes every extracted table into the open database.
      new SqLiteDataWriter().WriteDataToSqlite();

      VELLABEXPayerDTO payer = new PayerDB().GetPayer();
      Assert.Equal(PackagePayerId, payer.PayerId);
      // Shows that the payer of the test database was replaced by the package's payer.
      Assert.Equal(191234567, payer.UNP);

      PU6DTO packed = new PU6DB().GetPU6Form(1);
      Assert.Equal(1, packed.PU6PackId);
      // The 6.04 tariff of the package form is read back as 6.0.
      Assert.Equal(6.0m, packed.Tariff);
      Assert.False(packed.IsOKRB);
      // The history file is appended: form 2 is the one not in a pack.
      PU6DTO operative = new PU6DB().GetPU6FormsByOperativeFilter(null, null, 0, 0, null, 0, default(DateTime), PU6Type.Undefined).Single();
      Assert.Equal(2, operative.PU6Id);
      Assert.Equal("ЖУКОВСКАЯ", operative.LName);
      Assert.Single(new PU6DB().GetPU6Form(2).ActivityPeriods);

      // Sorted before comparing, because the order in which GetPersons returns the persons is not
      // part of the check.
      Assert.Equal(new[] { "3150885A001PB1", "4230790M014PB4" }, new PersonDB().GetPersons().Select(p => p.EnsuranceNumber).OrderBy(n => n));
      Report report = new ReportDB().GetReports().Single();
      Assert.Equal(7, report.ReportId);
      // The import date is set to the day of the import, so this compares with the day the test
      // runs.
      Assert.Equal(DateTime.Today, report.ImportDate);
      VELLABEXRowDTO row = new VELLABEXRowDB().LoadReportRows(7).Single();
      Assert.Equal(6.0m, row.Tariff);
      // The package row's ComplexDoctorCode "0" is read back as BaseDTO.Int_NullValue.
      Assert.Equal(BaseDTO.Int_NullValue, row.ComplexDoctorCode);
    }

    [Fact]
    public void PackageWithoutExactlyOnePayerChangesNothing()
    {
      // Two identical payers, which the writer must refuse because a package needs exactly one.
      ZipBuddy.ExtractZipToTempFolder(MakePackage(Payer(), Payer()));

      Exception error = Assert.Throws<Exception>(() => new SqLiteDataWriter().WriteDataToSqlite());

      Assert.Equal("Ошибка данных в tblPayer", error.Message);
      // Payer 100123 and report 1 come from the test database; finding them unchanged shows
      // nothing was written.
      Assert.Equal(100123, new PayerDB().GetPayer().PayerId);
      Assert.Equal(1, new ReportDB().GetReports().Single().ReportId);
    }

    [Fact]
    public void PackageThatFailsAtItsLastTableLeavesTheEarlierImportWhole()
    {
      // Enough persons that the changes outgrow SQLite's page cache and reach the file before the failure.
      List<TBLPU6PERSON> persons = Enumerable.Range(1, 40000)
        .Select(i => new TBLPU6PERSON { PersonId = i, EnsuranceNum = "3150885A" + i.ToString("d3") + "PB1", LName = "КОВАЛЁВ", FName = "ИВАН", MName = "ИВАНОВИЧ" }).ToList();
      ZipBuddy.ExtractZipToTempFolder(MakePackage(persons, Payer()));
      // The first package, with 40000 distinct persons, imports without error.
      new SqLiteDataWriter().WriteDataToSqlite();
      // The same person twice at the end of the next package.
      persons.Add(persons[0]);
      ZipBuddy.ExtractZipToTempFolder(MakePackage(persons, Payer()));

      // The duplicated person makes the second write fail.
      Assert.Throws<Exception>(() => new SqLiteDataWriter().WriteDataToSqlite());

      // After the failure, the file passes the integrity check and still holds all 40000 persons
      // of the first import.
      Assert.Equal("ok", BaseDB.ExecuteScalar("pragma integrity_check"));
      Assert.Equal(40000L, BaseDB.ExecuteScalar("select count(*) from tblPU6Person"));
    }

    #endregion

    #region Report file

    /// <summary>
    /// A database of this program's kind with report 12 (accepted, two rows) and report 13 (refused),
    /// and dictionaries of version 3.
    /// </summary>
    private static string MakeReportFile(int payerId)
    {
      // Closed before the live file is copied.
      BaseDB.CloseConnection();
      File.Copy("pu6.sqlite3", "report.sqlite3", true);
      // The copy is marked by tblReportParam with version '4.0' and dictionaries 3. The payer
      // table takes payerId, while the reports and replies are written for payer 100123. A
      // dictionary name is changed so the test can see whether newer dictionaries were copied.
      TestDatabase.Execute("report.sqlite3",
        "CREATE TABLE tblReportParam (nabiralkaVersion TEXT, dictionariesVersion INTEGER); INSERT INTO tblReportParam VALUES ('4.0', 3);" +
        "DELETE FROM tblVELLABEXReportRow; DELETE FROM tblVELLABEXReply; DELETE FROM tblVELLABEXReport; DELETE FROM tblVELLABEXReportAddition;" +
        "UPDATE tblPayer SET payerId = " + payerId + ";" +
        "INSERT INTO tblVELLABEXReport (ppsReportId, payerId, startDate, ppsReportNum, isClosed) VALUES (12, 100123, '2025-07-01 00:00:00', 2, 0), (13, 100123, '2025-10-01 00:00:00', 3, 0);" +
        "INSERT INTO tblVELLABEXReply (ppsReplyId, ppsReportId, ppsStatus, payerId, formDate) VALUES (12, 12, 5, 100123, '2025-06-09 00:00:00'), (13, 13, 4, 100123, '2025-09-09 00:00:00');" +
        "INSERT INTO tblVELLABEXReportRow (ppsReportRowId, orderNum, okrbCode, subCode, activityTypeCode, tariff, ppsProfessionId, professionId, ppsReportId, " +
        "ppsProfessionName, workPlacesAmount, beginDate, endDate, rowType, complexDoctorCode, isOKRBProfession) VALUES " +
        "(122, 2, 13590, NULL, 'СПИСОК1', 9.0, NULL, 201, 12, NULL, 2, '2025-07-01 00:00:00', '2030-06-30 00:00:00', 'INSERT', NULL, 1)," +
        "(121, 1, 19756, 1, 'СПИСОК2', 6.0, 101, NULL, 12, 'Электрогазосварщик', 5, '2025-06-15 00:00:00', '2030-06-14 00:00:00', 'INSERT', 0, 0)," +
        "(131, 1, 11621, 1, 'ВОДОЛАЗ', 12.0, 102, NULL, 13, 'Водолаз', 1, '2025-10-01 00:00:00', '2030-09-30 00:00:00', 'INSERT', NULL, 0);" +
        "UPDATE tblPPSActivityTypeCode SET ppsActivityTypeCodeFullName = 'Список 1 (ред. 3)' WHERE ppsActivityTypeCodeId = 1;");
      return "report.sqlite3";
    }

    [Fact]
    public void ReportFileReplacesTheAcceptedReportsAndNewerDictionaries()
    {
      int countReportsInSource, countLoadedReports;
      // The copier is disposed once CopyReports has returned both counts.
      using (var copier = new ReportsCopier(MakeReportFile(100123)))
        copier.CopyReports(out countReportsInSource, out countLoadedReports);

      // Only report 12 is counted in the source; report 13's reply has status 4 instead of 5.
      Assert.Equal(1, countReportsInSource);
      Assert.Equal(1, countLoadedReports);
      // Report 12 takes the place of the test database's report 1.
      Assert.Equal(12, new ReportDB().GetReports().Single().ReportId);
      Assert.Equal("Список 1 (ред. 3)", BaseDB.ExecuteScalar("select ppsActivityTypeCodeFullName from tblPPSActivityTypeCode where ppsActivityTypeCodeId = 1"));
      // The dictionaries version of the report file (3) is written into tblPU6Param.
      Assert.Equal(3L, BaseDB.ExecuteScalar("select dictionariesVersion from tblPU6Param"));

      // The print rows: in order, a subcode for professions of the list, the name of an ОКРБ one from its dictionary.
      List<Printing.PrintableReportRow> rows = DataImport.GetPrintableRows(12);
      // Row 121 comes first although it was inserted second; both its id and its order number are
      // the lower ones.
      Assert.Equal(new[] { 121, 122 }, rows.Select(r => r.RowId));
      // Row 121 has OKRB code 19756 and subcode 1, giving "19756.1"; row 122 has no subcode and
      // stays "13590".
      Assert.Equal(new[] { "19756.1", "13590" }, rows.Select(r => r.ProfessionCode));
      Assert.Equal("Электрогазосварщик", rows[0].ProfessionName);
      // Row 122 has no profession name in the file; the name is taken from the dictionary for OKRB
      // code 13590.
      Assert.Equal("Машинист буровой установки", rows[1].ProfessionName);
      // Row 121 begins on 15.06.2025, but both rows print from 01.07.2025, the start date of
      // report 12.
      Assert.Equal(new[] { "01.07.2025", "01.07.2025" }, rows.Select(r => r.ActualDateFrom));
      Assert.Equal("30.06.2030", rows[1].ActualDateTo);
      // Formatted with "0.0" in the current culture, so the expected string follows the same
      // decimal separator.
      Assert.Equal((9.0m).ToString("0.0"), rows[1].Tariff);
    }

    [Fact]
    public void ReportFileOfAnotherPayerIsRefused()
    {
      // Payer 300777 in the report file differs from payer 100123 of the database.
      using (var copier = new ReportsCopier(MakeReportFile(300777)))
      {
        int countReportsInSource, countLoadedReports;
        Assert.Throws<DifferentPayersException>(() => copier.CopyReports(out countReportsInSource, out countLoadedReports));
      }

      // The refused copy leaves report 1 in place.
      Assert.Equal(1, new ReportDB().GetReports().Single().ReportId);
    }

    #endregion

    #region Upgrade on start

    [Fact]
    public void OlderDatabaseIsMovedToTheNewFileAndRedenominated()
    {
      // Closed before the file is edited directly.
      BaseDB.CloseConnection();
      // A 2.5 database: the pack table has no ASUR columns yet, sums are before the redenomination.
      TestDatabase.Execute("pu6.sqlite3",
        "UPDATE tblPU6Param SET softwareVersion = '2.5';" +
        "ALTER TABLE tblPU6Pack DROP COLUMN payedYear; ALTER TABLE tblPU6Pack DROP COLUMN asurPaidMonth1;" +
        "ALTER TABLE tblPU6Pack DROP COLUMN asurPaidMonth2; ALTER TABLE tblPU6Pack DROP COLUMN asurPaidMonth3;" +
        "INSERT INTO tblPU6Pack (pu6PackId, packNum, payerId, pu6Type, year, quarter, paymentSum, contributionSum, contribution, pu6Count) VALUES (1, 1, 100123, 'И', 2015, 4, 45015000, 2700900, 2700900, 1);" +
        "INSERT INTO tblPU6 (pu6Id, pu6PackId, pupId, pu6Type, payerId, ensuranceNum, lName, fName, mName, year, quarter, tariff, paymentSum, contributionSum, contribution, " +
        "activityPeriodCount, contributionCount, fillDate, activityTypeCode, ppsProfessionId, professionCode, professionSubCode) VALUES " +
        "(1, 1, 1, 'И', 100123, '3150885A001PB1', 'КОВАЛЁВ', 'ДМИТРИЙ', 'СЕРГЕЕВИЧ', 2015, 4, 6.0, 45015000, 2700900, 2700900, 1, 3, '2016-01-10 00:00:00', 'СПИСОК2', 101, 19756, 1);" +
        "INSERT INTO tblPU6ActivityPeriod (pu6AId, pu6Id, deteFrom, dateTo, activityTypeCode, ppsProfessionId) VALUES (1, 1, '2015-10-01 00:00:00', '2015-12-31 00:00:00', 'СПИСОК2', 101);" +
        "INSERT INTO tblPU6Contribution (pu6CId, pu6Id, year, month, paymentSum, contributionSum, tariff) VALUES " +
        "(1, 1, 2015, 10, 15005000, 900300, 6.0), (2, 1, 2015, 11, 15005000, 900300, 6.0), (3, 1, 2015, 12, 15005000, 900300, 6.0);" +
        "DELETE FROM tblAverageSalary; INSERT INTO tblAverageSalary (year, month, value) VALUES (2015, 12, 7130000);" +
        "DELETE FROM tblVELLABEXReportRow WHERE ppsReportRowId = 6;");
      // The install database is rebuilt from the shipped script, ready for the upgrade to use.
      TestDatabase.Execute("pu6_install.sqlite3", File.ReadAllText("pu6_install.sql"));

      DatabaseChecking.UpgradeToNewVersion();

      // After the upgrade, neither the install file nor the pu6_old copy is left behind.
      Assert.False(File.Exists("pu6_install.sqlite3"));
      Assert.False(File.Exists("pu6_old.sqlite3"));
      Assert.Equal("4.0", BaseDB.ExecuteScalar("select softwareVersion from tblPU6Param"));
      PU6DTO form = new PU6DB().GetPU6Form(1);
      Assert.Equal("КОВАЛЁВ", form.LName);
      // Sums are divided by 10000: 45015000 becomes 4501.50, 2700900 becomes 270.09, 900300
      // becomes 90.03 and 7130000 becomes 713.
      Assert.Equal(4501.50m, form.PaymentSum);
      Assert.Equal(270.09m, form.ContributionSum);
      Assert.Equal(new[] { 90.03m, 90.03m, 90.03m }, form.Contributions.Select(c => c.ContributionSum));
      Assert.Single(form.ActivityPeriods);
      Assert.Equal(713m, new AverageSalaryDB().GetAverageSalaries(2015).Single().Value);
      Assert.Equal(5, new VELLABEXRowDB().GetRowsCount());
    }

    /// <summary>
    /// A 2.5 database with form 1 of 2015 and the given contribution rows (pu6CId, pu6Id, year, month, paymentSum,
    /// contributionSum, tariff) is upgraded on start; its contributions are read back.
    /// </summary>
    private static List<ContributionDTO> UpgradeContributionsOf25(string contributionRows)
    {
      BaseDB.CloseConnection();
      // Sets the database back to version 2.5 with one unpacked form of 2015 and adds the caller's
      // contribution rows as SQL values.
      TestDatabase.Execute("pu6.sqlite3",
        "UPDATE tblPU6Param SET softwareVersion = '2.5';" +
        "INSERT INTO tblPU6 (pu6Id, pupId, pu6Type, payerId, ensuranceNum, lName, fName, mName, year, quarter, tariff, paymentSum, contributionSum, contribution) VALUES " +
        "(1, 1, 'И', 100123, '3150885A001PB1', 'КОВАЛЁВ', 'ДМИТРИЙ', 'СЕРГЕЕВИЧ', 2015, 4, 6.0, 30010000, 1800600, 1800600);" +
        "INSERT INTO tblPU6Contribution (pu6CId, pu6Id, year, month, paymentSum, contributionSum, tariff) VALUES " + contributionRows);
      TestDatabase.Execute("pu6_install.sqlite3", File.ReadAllText("pu6_install.sql"));

      DatabaseChecking.UpgradeToNewVersion();

      Assert.Equal("4.0", BaseDB.ExecuteScalar("select softwareVersion from tblPU6Param"));
      return new ContributionDB().GetContributions(1);
    }

    [Fact]
    public void OlderMonthWithoutPaymentKeepsItsEmptySums()
    {
      // October has sums, November has NULL sums and December has zero sums.
      List<ContributionDTO> contributions = UpgradeContributionsOf25("(1, 1, 2015, 10, 15005000, 900300, 6.0), (2, 1, 2015, 11, NULL, NULL, 6.0), (3, 1, 2015, 12, 0, 0, 6.0);");

      // NULL comes back as Decimal_NullValue and 0 stays 0; only 15005000 is divided, giving
      // 1500.50.
      Assert.Equal(new[] { 1500.50m, BaseDTO.Decimal_NullValue, 0m }, contributions.Select(c => c.PaymentSum));
      Assert.Equal(new[] { 90.03m, BaseDTO.Decimal_NullValue, 0m }, contributions.Select(c => c.ContributionSum));
    }

    [Fact]
    public void OlderMonthWithoutTariffKeepsItsContribution()
    {
      // No tariff in either month; 40000 and 2400 still become 4 and 0.24, so the division does
      // not depend on the tariff.
      List<ContributionDTO> contributions = UpgradeContributionsOf25("(1, 1, 2015, 10, 15005000, 900300, NULL), (2, 1, 2015, 11, 40000, 2400, NULL);");

      Assert.Equal(new[] { 1500.50m, 4m }, contributions.Select(c => c.PaymentSum));
      Assert.Equal(new[] { 90.03m, 0.24m }, contributions.Select(c => c.ContributionSum));
    }

    [Fact]
    public void LeftoverBackupOfAnOldFileStopsTheUpgradeAtOnceAndKeepsTheData()
    {
      BaseDB.CloseConnection();
      TestDatabase.Execute("pu6_install.sqlite3", File.ReadAllText("pu6_install.sql"));
      // Leaves pu6_old.sqlite3 and a .bak copy of it in place before the upgrade starts.
      File.Copy("pu6.sqlite3", "pu6_old.sqlite3", true);
      File.Copy("pu6.sqlite3", "pu6_old.sqlite3.bak", true);

      try
      {
        DatabaseChecking.UpgradeToNewVersion();

        // The install file still being there shows that the upgrade stopped before using it.
        Assert.True(File.Exists("pu6_install.sqlite3"));
      }
      finally
      {
        // Removed in finally, so the leftover files cannot reach other tests even if the assertion
        // fails.
        foreach (string file in new[] { "pu6_install.sqlite3", "pu6_old.sqlite3", "pu6_old.sqlite3.bak" })
          File.Delete(file);
      }
      // The current database still holds its payer.
      Assert.Equal(100123, new PayerDB().GetPayer().PayerId);
    }

    [Fact]
    public void FirstStartTakesTheInstallFile()
    {
      BaseDB.CloseConnection();
      // Pools are cleared so the database file can be deleted.
      SQLiteConnection.ClearAllPools();
      File.Delete("pu6.sqlite3");
      TestDatabase.Execute("pu6_install.sqlite3", File.ReadAllText("pu6_install.sql"));

      DatabaseChecking.UpgradeToNewVersion();

      // With no database present, the install file becomes the database and is not left behind.
      Assert.False(File.Exists("pu6_install.sqlite3"));
      Assert.Equal("4.0", BaseDB.ExecuteScalar("select softwareVersion from tblPU6Param"));
      // A new user has no payer until the data package is imported.
      Assert.False(new PayerDB().PayerExists());
    }

    #endregion
  }
}
