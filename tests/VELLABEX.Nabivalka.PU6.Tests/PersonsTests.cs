/*
 * Tests the persons journal and the settings screen, each on a freshly built database. The person
 * tests set PersonViewModel fields and read its indexer messages, SaveEnabled and
 * PersonInRightAlphabet. The journal tests write and read the journal through a temporary file in
 * Windows-1251 and compare the database before and after as a sorted list from Journal. The
 * settings tests save a SettingsViewModel and read the values back through a second one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.ViewModel;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The persons journal (PersonViewModel, PersonManual) and the settings (SettingsViewModel) on a
  /// fresh database, whose journal holds three persons.
  /// </summary>
  public class PersonsTests : IDisposable
  {
    /// <summary>
    /// This is the encoding PersonManual writes and reads, as the export and import checks below
    /// show.
    /// </summary>
    private static readonly Encoding Windows1251 = Encoding.GetEncoding(1251);

    /// <summary>
    /// GetTempFileName creates an empty file for each test instance; Dispose deletes it.
    /// </summary>
    private readonly string file = Path.GetTempFileName();

    public PersonsTests()
    {
      TestDatabase.Create();
    }

    public void Dispose()
    {
      File.Delete(file);
    }

    /// <summary>
    /// This person passes every check, so each theory case spoils exactly one field.
    /// </summary>
    private static PersonViewModel ValidPerson()
    {
      return new PersonViewModel { EnsuranceNum = "3150885A001PB1", LastName = "КОВАЛЁВ", FirstName = "ДМИТРИЙ", MiddleName = "СЕРГЕЕВИЧ" };
    }

    /// <summary>
    /// Each row is joined with '=' and the rows are sorted, so comparing before and after does not
    /// depend on row order.
    /// </summary>
    private static string[] Journal()
    {
      return new PersonDB().GetPersons()
        .Select(p => string.Join("=", p.EnsuranceNumber, p.LastName, p.FirstName, p.MiddleName))
        .OrderBy(p => p).ToArray();
    }

    [Fact]
    public void PersonIsNormalised_NumberToLatin_NamesToCyrillic()
    {
      // The number is typed with Cyrillic А, Р, В; the last name with Latin K, O, B, A.
      var person = new PersonViewModel { EnsuranceNum = " 3150885а001рв1 ", LastName = "kobaлёв", FirstName = "Дмитрий", MiddleName = " сергеевич " };

      // Save is already enabled for mixed alphabets and surrounding spaces, since the checks run
      // on the normalised values.
      Assert.True(person.SaveEnabled);
      // The number is trimmed and upper-cased, and its Cyrillic look-alike letters become Latin;
      // the names go the other way.
      Assert.Equal("3150885A001PB1", person.PersonInRightAlphabet.EnsuranceNumber);
      Assert.Equal("КОВАЛЁВ", person.PersonInRightAlphabet.LastName);
      Assert.Equal("ДМИТРИЙ", person.PersonInRightAlphabet.FirstName);
      Assert.Equal("СЕРГЕЕВИЧ", person.PersonInRightAlphabet.MiddleName);
      Assert.True(person.PersonInRightAlphabet.IsNew());
    }

    /// <summary>
    /// A null expected message means the value is accepted. A full-length number that differs from
    /// the valid one only in its last character gets the short message alone. An empty middle name
    /// passes but an empty first name does not, and a space is refused in a middle name but allowed
    /// in a last name.
    /// </summary>
    [Theory]
    [InlineData("EnsuranceNum", "3150885A001", "Неверный формат страхового номера.\r\nДлина страхового номера должна быть равна 14 символам.\r\nДопустимыми являются буквы латинского алфавита и цифры.")]
    [InlineData("EnsuranceNum", "3150885A001PB2", "Неверный формат страхового номера.")]
    [InlineData("LastName", "Smith", "Неверный формат фамилии ЗЛ.\r\nДопустимыми являются буквы русского алфавита и знаки ' и -")]
    [InlineData("FirstName", "", "Неверный формат имени ЗЛ.\r\nДопустимыми являются буквы русского алфавита и знаки ' и -")]
    [InlineData("MiddleName", "Smith", "Неверный формат отчества ЗЛ.\r\nДопустимыми являются буквы русского алфавита и знаки ' и -")]
    [InlineData("MiddleName", "ИВАН ОВИЧ", "Неверный формат отчества ЗЛ.\r\nДопустимыми являются буквы русского алфавита и знаки ' и -")]
    [InlineData("MiddleName", "", null)]
    [InlineData("LastName", "ВАН ДЕР ВЕЛЬДЕ", null)]
    public void PersonField_IsCheckedAndBlocksSave(string field, string value, string error)
    {
      PersonViewModel person = ValidPerson();

      // The property is set by name, so one theory can cover all four fields.
      typeof(PersonViewModel).GetProperty(field).SetValue(person, value);

      // The indexer returns the message for the named property, or null when it is valid.
      Assert.Equal(error, person[field]);
      Assert.Equal(error == null, person.SaveEnabled);
    }

    [Fact]
    public void Journal_ExportedClearedAndImported_IsTheSame()
    {
      var manual = new PersonManual();
      string[] before = Journal();

      int unloaded;
      Assert.True(manual.UnloadPersonToFile(file, out unloaded));
      // The seeded journal holds three persons.
      Assert.Equal(3, unloaded);
      // Each exported line is number=last=first=middle followed by a trailing '='.
      Assert.Contains("3150885A001PB1=КОВАЛЁВ=ДМИТРИЙ=СЕРГЕЕВИЧ=", File.ReadAllLines(file, Windows1251));

      Assert.True(manual.ClearPersons());
      Assert.Empty(Journal());

      int inFile, loaded;
      List<PersonDTO> incorrect;
      Assert.True(manual.LoadPersonFromFile(file, out inFile, out loaded, out incorrect));
      Assert.Equal(3, inFile);
      Assert.Equal(3, loaded);
      Assert.Empty(incorrect);
      Assert.Equal(before, Journal());
    }

    [Fact]
    public void Import_RefusesBadNumbers_SkipsDuplicates_NormalisesNames()
    {
      File.WriteAllLines(file, new[]
      {
        "3150885A001PB1=ПЕТРОВ=ПЁТР==",
        "5230675H003PB5=СИДОРОВ=ИВАН=ИВАНОВИЧ=",
        "5230675h003pb6=сидоров=иван=иванович=",
        "5230675H003PB6=СИДОРОВ=ИВАН=ИВАНОВИЧ=",
        "",
        "4120392B015PB2=TOMAC=АННА==",
      }, Windows1251);

      int inFile, loaded;
      List<PersonDTO> incorrect;
      Assert.True(new PersonManual().LoadPersonFromFile(file, out inFile, out loaded, out incorrect));

      // The blank line is not counted, so five lines are read.
      Assert.Equal(5, inFile);
      // Only the first copy of the duplicated number and the Latin-spelled name are stored.
      Assert.Equal(2, loaded);
      // Only the malformed number is reported; the duplicates are skipped without a report.
      Assert.Equal(new[] { "5230675H003PB5" }, incorrect.Select(p => p.EnsuranceNumber));
      string[] journal = Journal();
      Assert.Equal(5, journal.Length);
      // The existing journal entry keeps its own name; the different name in the file is ignored.
      Assert.Contains("3150885A001PB1=КОВАЛЁВ=ДМИТРИЙ=СЕРГЕЕВИЧ", journal);
      Assert.Contains("5230675H003PB6=СИДОРОВ=ИВАН=ИВАНОВИЧ", journal);
      // The Latin K, O, M, A, C of the last name are stored as their Cyrillic look-alikes.
      Assert.Contains("4120392B015PB2=ТОМАС=АННА=", journal);
    }

    [Fact]
    public void Settings_AreSavedAndReadBack()
    {
      var settings = new SettingsViewModel();
      // The year is taken from the list the view model offers, so it is one that Year accepts.
      int year = settings.YearDataSource.Last().Year;
      settings.ChiefFIO = "ИВАНОВ И.И.";
      settings.Phone = "8 (017) 222-33-44";
      settings.Year = year;
      settings.Quarter = 3;
      settings.PU6Type = PU6Type.Appointment;

      Assert.True(settings.Save());

      // A new instance reads the values back from the database, not from the first object.
      var read = new SettingsViewModel();
      Assert.Equal("ИВАНОВ И.И.", read.ChiefFIO);
      Assert.Equal("8 (017) 222-33-44", read.Phone);
      Assert.Equal(year, read.Year);
      Assert.Equal(3, read.Quarter);
      Assert.Equal(PU6Type.Appointment, read.PU6Type);
    }

    [Theory]
    [InlineData(null, null, true)]
    [InlineData("ПЕТРОВ П.П.", "+375 29 111-22-33", true)]
    [InlineData("Петров", null, false)]
    [InlineData(null, "22-33", false)]
    public void Settings_SaveEnabled_OnlyForValidNameAndPhone(string chiefFIO, string phone, bool saveEnabled)
    {
      var settings = new SettingsViewModel { ChiefFIO = chiefFIO, Phone = phone };

      Assert.Equal(saveEnabled, settings.SaveEnabled);
      // SaveEnabled agrees with both indexer messages being null.
      Assert.Equal(saveEnabled, settings["ChiefFIO"] == null && settings["Phone"] == null);
    }
  }
}
