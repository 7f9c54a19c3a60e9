/*
 * Runs PU6Validator with RuleSetNabivalka over forms and packs. Every dictionary lookup goes to
 * one in-memory FakeDictionaries, which tests change through its public fields. ValidForm builds a
 * form that passes every rule, and each test spoils one thing in it. Validate returns the message
 * texts in order; it also asserts that Check's result agrees with the message list and that every
 * message points at the form. The pack tests use CheckOnlyPackWithoutPU6Forms, the formatter tests
 * read a validator's collected messages through ValidationLogFormatter, and one test runs
 * ValidationViewModel on the seeded database. The fake is an instance field, so changes made in
 * one test do not reach another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.BLL.ValidationRuleSet;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.ViewModel;
using Xunit;

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// The rules of RuleSetNabivalka through PU6Validator. Each test spoils one thing in a form that
  /// passes every rule and expects exactly the messages of that rule.
  /// </summary>
  public class ValidationTests
  {
    /// <summary>
    /// This is the only activity type code the fake dictionary knows until a test adds more.
    /// </summary>
    private const string Code = "ВРЕДН";
    private const string Mark = "1/1/1/1/1";
    /// <summary>
    /// Every message about the first period starts with this prefix.
    /// </summary>
    private const string Prefix = "Запись о стаже №1: ";
    private const string Crossing = "Пересечение с другим периодом деятельности.";

    /// <summary>
    /// One object serves all seven dictionary interfaces of the validation context.
    /// </summary>
    private readonly FakeDictionaries db = new FakeDictionaries();

    /// <summary>
    /// ProfessionCode 1234, ProfessionId 10 and mark 1/1/1/1/1 are exactly the values the fake
    /// lookups answer, and tariff 5 matches the fake entry for the code.
    /// </summary>
    private static PU6DTO ValidForm(PU6Type type = PU6Type.Initial)
    {
      var pu6 = new PU6DTO
      {
        PU6Id = 1,
        PU6Type = type,
        Year = 2020,
        Quarter = 1,
        EnsuranceNum = "3010185A001PB3",
        LName = "ИВАНОВ",
        FName = "ИВАН",
        MName = "ИВАНОВИЧ",
        Phone = "8 (017) 222-33-44",
        ActivityTypeCode = Code,
        Tariff = 5,
        ProfessionCode = 1234,
        ProfessionId = 10,
        IsOKRB = true,
        ProfessionDTO = new ProfessionDTO { ProfessionID = 10, OKRBCode = 1234, IsOKRBProfession = true },
        SpecialMark1 = Mark,
        Contribution = 100
      };
      // Cancel and debtor forms get one period with no dates, and a Cancel form also has no
      // Contribution; the other types get one period covering the form's quarter.
      if (IsRejectionType(type))
      {
        pu6.ActivityPeriods.Add(Period(pu6, null, null));
        if (type == PU6Type.Cancel)
          pu6.Contribution = BaseDTO.Decimal_NullValue;
      }
      else
      {
        pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2020, 1, 1), new DateTime(2020, 3, 31)));
      }
      // A payment of 1000 is far below the limit of five times the fake average salary of 1000.
      pu6.Contributions.Add(new ContributionDTO { Month = 1, PaymentSum = 1000, ContributionSum = 50, Tariff = 5 });
      return pu6;
    }

    private static bool IsRejectionType(PU6Type type)
    {
      return type == PU6Type.Cancel || type == PU6Type.InitialDebitor
             || type == PU6Type.AppointmentDebitor || type == PU6Type.CorrectDebitor;
    }

    /// <summary>
    /// A null date becomes the DateTime_NullValue sentinel, which the rules treat as not filled.
    /// </summary>
    private static ActivityPeriodDTO Period(PU6DTO pu6, DateTime? from, DateTime? to, string code = Code)
    {
      return new ActivityPeriodDTO(pu6)
      {
        DateFrom = from ?? BaseDTO.DateTime_NullValue,
        DateTo = to ?? BaseDTO.DateTime_NullValue,
        ActivityTypeCode = code
      };
    }

    private PU6Validator Validator(bool checkRegAndLiqDates = false)
    {
      var context = new PU6ValidationContext(db, db, db, db, db, db, db, new Version(3, 0));
      // Passing true turns on the payer registration and liquidation date rules, which are off by
      // default.
      return new PU6Validator(context, new RuleSetNabivalka(checkRegAndLiqDates));
    }

    private List<string> Validate(PU6DTO pu6, bool checkRegAndLiqDates = false)
    {
      PU6Validator validator = Validator(checkRegAndLiqDates);
      bool valid = validator.Check(pu6);
      // Check must return true exactly when it reported no messages.
      Assert.Equal(validator.ErrorMessages.Count == 0, valid);
      Assert.All(validator.ErrorMessages, m => Assert.Same(pu6, m.PU6));
      return validator.ErrorMessages.Select(m => m.Text).ToList();
    }

    [Theory]
    [InlineData(PU6Type.Initial)]
    [InlineData(PU6Type.Cancel)]
    [InlineData(PU6Type.InitialDebitor)]
    public void ValidFormsPass(PU6Type type)
    {
      Assert.Empty(Validate(ValidForm(type)));
    }

    /// <summary>
    /// The person is added under the spoiled number, so only the format rule fires and the journal
    /// rule stays silent.
    /// </summary>
    [Theory]
    [InlineData("3010185A001PB7")] // контрольная цифра
    [InlineData("3010185AA01PB3")] // буква на месте цифры
    public void EnsuranceNumberFormat(string number)
    {
      PU6DTO pu6 = ValidForm();
      pu6.EnsuranceNum = number;
      db.Persons.Add(new PersonDTO { EnsuranceNumber = number, LastName = "ИВАНОВ", FirstName = "ИВАН", MiddleName = "ИВАНОВИЧ" });
      Assert.Equal(new[] { "Неверный формат страхового номера." }, Validate(pu6));
    }

    [Theory]
    [InlineData("3010185A001PB3", "ПЕТРОВ", "ИВАН", "ИВАНОВИЧ")]
    [InlineData("3010185A001PB3", "ИВАНОВ", "ПЕТР", "ИВАНОВИЧ")]
    [InlineData("3010185A001PB3", "ИВАНОВ", "ИВАН", "")]
    [InlineData("1010185A001PB7", "ИВАНОВ", "ИВАН", "ИВАНОВИЧ")]
    public void PersonMustBeInJournalWithSameName(string number, string lastName, string firstName, string middleName)
    {
      db.Persons.Clear();
      // The only journal entry differs from the form in one part: the last name, the first name,
      // an empty middle name, or the number.
      db.Persons.Add(new PersonDTO { EnsuranceNumber = number, LastName = lastName, FirstName = firstName, MiddleName = middleName });
      Assert.Equal(new[] { "Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ." }, Validate(ValidForm()));
    }

    [Fact]
    public void PersonNameComparesInitialsAndYo()
    {
      db.Persons.Clear();
      // A journal entry in mixed case with one-letter first and middle names matches the form's
      // full names, and a trailing space in the form's last name is ignored.
      db.Persons.Add(new PersonDTO { EnsuranceNumber = "3010185A001PB3", LastName = "Иванов", FirstName = "И", MiddleName = "И" });
      PU6DTO pu6 = ValidForm();
      pu6.LName = "ИВАНОВ ";
      Assert.Empty(Validate(pu6));
      pu6.LName = "ИВАНОВЁ";
      // Ё and Е compare as equal.
      db.Persons[0].LastName = "ИВАНОВЕ";
      Assert.Empty(Validate(pu6));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("22-33")]
    [InlineData("тел. 2223344")]
    [InlineData("+375 17 222 33 44 5")]
    public void PhoneFormat(string phone)
    {
      PU6DTO pu6 = ValidForm();
      pu6.Phone = phone;
      Assert.Equal(new[] { "Неверный формат номера телефона." }, Validate(pu6));
    }

    [Fact]
    public void ProfessionCodeRequired()
    {
      PU6DTO pu6 = ValidForm();
      pu6.ProfessionCode = BaseDTO.Int_NullValue;
      Assert.Equal(new[] { "Код профессии (должности) должен быть заполнен." }, Validate(pu6));
    }

    [Fact]
    public void ProfessionMustBeInDictionary()
    {
      PU6DTO pu6 = ValidForm();
      // With IsOKRB false and a subcode of 5, the fake GetProfession returns null, because it
      // answers only when the subcode is the null sentinel; the message shows the code as 1234.5.
      pu6.IsOKRB = false;
      pu6.VELLABEXProfessionId = 10;
      pu6.ProfessionSubCode = 5;
      Assert.Equal(new[] { "Профессия (должность) с кодом 1234.5 отсутствует в справочнике." }, Validate(pu6));
    }

    [Theory]
    [InlineData(PU6Type.Initial, "2020-04-01", "2030-01-01", true)]
    [InlineData(PU6Type.Appointment, "2000-01-01", "2019-12-31", true)]
    [InlineData(PU6Type.Initial, "2020-03-31", "2030-01-01", false)]
    [InlineData(PU6Type.Cancel, "2020-04-01", "2030-01-01", false)]
    public void ProfessionMustBeInForceInReportPeriod(PU6Type type, string begin, string expire, bool error)
    {
      db.Profession.BeginDate = DateTime.Parse(begin);
      db.Profession.RecExpireDate = DateTime.Parse(expire);
      List<string> messages = Validate(ValidForm(type));
      // Only the presence of this message is asserted.
      Assert.Equal(error, messages.Contains("Профессия (должность) с кодом 1234 не действует в отчетном периоде."));
    }

    [Fact]
    public void ProfessionDetailMustBeInDictionary()
    {
      PU6DTO pu6 = ValidForm();
      // The fake knows only DetailCode, so code 2 is missing from the dictionary and code 1
      // passes.
      pu6.ProfessionDTO.ProfessionDetail = new ProfessionDetailDTO { ProfessionDetailCode = 2, ProfessionDetailTypeCode = 12 };
      Assert.Equal(new[] { "Характер труда с кодом 2 (справочник 12) отсутствует в справочнике." }, Validate(pu6));
      pu6.ProfessionDTO.ProfessionDetail.ProfessionDetailCode = FakeDictionaries.DetailCode;
      Assert.Empty(Validate(pu6));
    }

    [Fact]
    public void SpecialMarkMustBeInDictionary()
    {
      PU6DTO pu6 = ValidForm();
      // Only the first special mark is known to the fake, so a second, unknown mark is reported.
      pu6.SpecialMark2 = "9/9/9/9/9";
      Assert.Equal(new[] { "Отраслевая отметка 9/9/9/9/9 отсутствует в справочнике." }, Validate(pu6));
    }

    [Fact]
    public void SpecialMarkMustBeEnabledForListProfession()
    {
      // A disabled mark is still accepted for an OKRB profession; the message appears only once
      // the profession is taken from the list through VELLABEXProfessionId.
      db.SpecialMarkEnabled = false;
      Assert.Empty(Validate(ValidForm()));
      PU6DTO pu6 = ValidForm();
      pu6.IsOKRB = false;
      pu6.VELLABEXProfessionId = 10;
      Assert.Equal(new[] { "Отраслевая отметка 1/1/1/1/1 не допускается для данной профессии (должности)." }, Validate(pu6));
    }

    [Theory]
    [InlineData("2020-02-01", null, true)]
    [InlineData(null, "2020-03-30", true)]
    [InlineData("2020-01-01", "2020-03-31", false)]
    [InlineData(null, null, false)]
    public void PeriodsMustLieInSpecialMarkRelationPeriod(string from, string to, bool error)
    {
      // The fake returns this period only for mark id 7 and profession id 10. A relation that
      // starts after the form's period begins, or ends before it ends, gives the message. One
      // matching the quarter exactly, or open at both ends, gives none.
      db.RelationPeriod = new Period(from == null ? BaseDTO.DateTime_NullValue : DateTime.Parse(from),
                                     to == null ? BaseDTO.DateTime_NullValue : DateTime.Parse(to));
      List<string> messages = Validate(ValidForm());
      Assert.Equal(error ? new[] { Prefix + "период работы выходит за период связи отраслевой отметки 1/1/1/1/1 с профессией (должностью) " + db.RelationPeriod + "." } : new string[0], messages);
    }

    [Fact]
    public void FormActivityTypeCodeRequired()
    {
      PU6DTO pu6 = ValidForm();
      pu6.ActivityTypeCode = null;
      pu6.ActivityPeriods[0].ActivityTypeCode = null;
      // A missing code is reported once for the form and once, with the prefix, for its period.
      Assert.Equal(new[] { "Код вида деятельности должен быть заполнен.", Prefix + "Код вида деятельности должен быть заполнен." }, Validate(pu6));
    }

    [Fact]
    public void FormActivityTypeCodeMustBeInDictionary()
    {
      PU6DTO pu6 = ValidForm();
      pu6.ActivityTypeCode = "НЕТ";
      pu6.ActivityPeriods[0].ActivityTypeCode = "НЕТ";
      // The unknown code on the period adds no second dictionary message.
      Assert.Equal(new[] { "Код вида деятельности НЕТ отсутствует в справочнике." }, Validate(pu6));
    }

    [Fact]
    public void TariffRequired()
    {
      PU6DTO pu6 = ValidForm();
      pu6.Tariff = BaseDTO.Decimal_NullValue;
      Assert.Equal(new[] { "Тариф должен быть заполнен." }, Validate(pu6));
    }

    [Theory]
    [InlineData(7, 2020)]
    [InlineData(5, 2009)]
    public void TariffMustBelongToCodeInFormYear(int tariff, int year)
    {
      // The tariff must be one listed for the code in the form's year: 7 is never listed, and in
      // 2009 the code's only entry, which starts in 2010, is not yet in force.
      PU6DTO pu6 = ValidForm(PU6Type.Cancel);
      pu6.Tariff = tariff;
      pu6.Year = year;
      Assert.Equal(new[] { string.Format("Тариф {0} не соответствует коду вида деятельности {1} в {2} году.", tariff, Code, year) }, Validate(pu6));
    }

    [Theory]
    [InlineData(PU6Type.Cancel, 2, "В отменяющей форме может быть только одна запись о стаже.")]
    [InlineData(PU6Type.InitialDebitor, 0, "В данном типе формы может быть только одна запись о стаже.")]
    public void RejectionFormsHaveOnePeriod(PU6Type type, int count, string message)
    {
      PU6DTO pu6 = ValidForm(type);
      // A Cancel form with two dateless periods and a debtor form with none each break the
      // one-period rule, with different wording.
      pu6.ActivityPeriods.Clear();
      for (int i = 0; i < count; i++)
        pu6.ActivityPeriods.Add(Period(pu6, null, null));
      Assert.Equal(new[] { message }, Validate(pu6));
    }

    [Theory]
    [InlineData(PU6Type.Cancel, "Для типа формы отменяющая дата начала не заполняется.", "Для типа формы отменяющая дата окончания не заполняется.")]
    [InlineData(PU6Type.AppointmentDebitor, "Данное поле должно быть пустым.", "Данное поле должно быть пустым.")]
    public void RejectionFormsHaveNoDates(PU6Type type, string fromMessage, string toMessage)
    {
      PU6DTO pu6 = ValidForm(type);
      // A dated period in a rejection-type form gives one message for each date, worded by form
      // type.
      pu6.ActivityPeriods[0] = Period(pu6, new DateTime(2020, 1, 1), new DateTime(2020, 3, 31));
      Assert.Equal(new[] { Prefix + fromMessage, Prefix + toMessage }, Validate(pu6));
    }

    [Theory]
    [InlineData(PU6Type.Initial, false, false, 1, true, true)]
    [InlineData(PU6Type.Appointment, true, false, 1, false, true)]
    [InlineData(PU6Type.Correct, false, false, 1, false, false)]
    [InlineData(PU6Type.Correct, false, true, 1, true, false)]
    [InlineData(PU6Type.Correct, false, false, 2, true, true)]
    public void DatesMustBeFilled(PU6Type type, bool hasFrom, bool hasTo, int count, bool fromError, bool toError)
    {
      PU6DTO pu6 = ValidForm(type);
      pu6.ActivityPeriods.Clear();
      pu6.ActivityPeriods.Add(Period(pu6, hasFrom ? new DateTime(2020, 1, 1) : (DateTime?)null, hasTo ? new DateTime(2020, 1, 31) : (DateTime?)null));
      if (count == 2)
        pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2020, 2, 1), new DateTime(2020, 2, 29)));
      var expected = new List<string>();
      if (fromError)
        expected.Add(Prefix + "Начало периода работы должно быть заполнено.");
      if (toError)
        expected.Add(Prefix + "Окончание периода работы должно быть заполнено.");
      Assert.Equal(expected, Validate(pu6));
    }

    [Theory]
    [InlineData("2019-12-31", "2020-01-31", 1, true)]
    [InlineData("2020-03-01", "2020-04-01", 1, true)]
    [InlineData("2020-01-01", "2020-06-30", 2, false)]
    public void DatesMustLieBetweenYearStartAndQuarterEnd(string from, string to, int quarter, bool error)
    {
      PU6DTO pu6 = ValidForm();
      pu6.Quarter = quarter;
      pu6.ActivityPeriods[0] = Period(pu6, DateTime.Parse(from), DateTime.Parse(to));
      Assert.Equal(error ? new[] { Prefix + "Период деятельности выходит за границы текущего квартала." } : new string[0], Validate(pu6));
    }

    [Fact]
    public void StartMustNotBeLaterThanEnd()
    {
      PU6DTO pu6 = ValidForm();
      // The start is one day after the end.
      pu6.ActivityPeriods[0] = Period(pu6, new DateTime(2020, 3, 2), new DateTime(2020, 3, 1));
      Assert.Equal(new[] { Prefix + "Начало периода позже конца периода." }, Validate(pu6));
    }

    [Fact]
    public void PeriodsMustNotCross()
    {
      PU6DTO pu6 = ValidForm();
      pu6.ActivityPeriods.Clear();
      // The first two periods share their boundary day, so both get the crossing message; the
      // third starts the day after the second ends and passes.
      pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2020, 1, 1), new DateTime(2020, 1, 31)));
      pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2020, 1, 31), new DateTime(2020, 2, 10)));
      pu6.ActivityPeriods.Add(Period(pu6, new DateTime(2020, 2, 11), new DateTime(2020, 3, 31)));
      Assert.Equal(new[] { Prefix + Crossing, "Запись о стаже №2: " + Crossing }, Validate(pu6));
    }

    [Fact]
    public void PeriodMustLieInOneActualPeriodOfReportRows()
    {
      db.ActualPeriods.Clear();
      // None of the actual periods holds the whole quarter. The message lists the two later
      // periods joined by a comma and leaves out the one from another year.
      db.ActualPeriods.Add(new Period(new DateTime(2018, 1, 1), new DateTime(2018, 12, 31)));
      db.ActualPeriods.Add(new Period(new DateTime(2020, 1, 1), new DateTime(2020, 2, 15)));
      db.ActualPeriods.Add(new Period(new DateTime(2020, 2, 20), new DateTime(2020, 12, 31)));
      Assert.Equal(new[]
      {
        Prefix + "Данный период не соответствует актуальному периоду профессии по перечню. Актуальный период профессии по перечню равен:"
        + db.ActualPeriods[1] + "," + db.ActualPeriods[2] + "."
      }, Validate(ValidForm()));
      // The fake records the arguments it received: code, tariff 5, profession 1234, OKRB, both
      // marks and the detail code, which is the null sentinel because ValidForm sets no detail.
      Assert.Equal(new object[] { Code, 5m, 1234, true, Mark, null, BaseDTO.Int_NullValue }, db.ActualPeriodsQuery);

      db.ActualPeriods.Clear();
      // With no actual periods at all, the message ends after "равен" with no list, and Correct
      // forms are checked too.
      Assert.Equal(new[] { Prefix + "Данный период не соответствует актуальному периоду профессии по перечню. Актуальный период профессии по перечню равен." },
                   Validate(ValidForm(PU6Type.Correct)));
    }

    [Fact]
    public void PeriodActivityTypeCodesMustBeCompatible()
    {
      PU6DTO pu6 = ValidForm();
      pu6.ActivityPeriods[0].ActivityTypeCode = "ДРУГОЙ";
      // Period codes that differ from the form's code give only the compatibility message.
      Assert.Equal(new[] { "В одной форме не могут одновременно содержаться данные коды вида деятельности." }, Validate(pu6));
    }

    [Fact]
    public void CodesOfOneChooseGroupAreCompatibleAndFullTimeCodesNeedHoursAndMinutes()
    {
      // The form's code gets a copy of the known entry so that its tariff checks pass; the
      // period's other code is accepted as compatible with it.
      db.ActivityTypeCodes["ЛЕТСОСТ240"] = db.ActivityTypeCodes[Code];
      PU6DTO pu6 = ValidForm();
      pu6.ActivityTypeCode = "ЛЕТСОСТ240";
      pu6.ActivityPeriods[0].ActivityTypeCode = "ЛЕТСОСТ144";
      pu6.ActivityPeriods[0].Extra1 = 1000;
      // 1000 hours is over the limit of 999, and minutes were never set, so both full-time extras
      // are reported.
      Assert.Equal(new[]
      {
        Prefix + "Дополнительный показатель 2.1 должен быть заполнен. Необходимо ввести количество часов(не более 999).",
        Prefix + "Дополнительный показатель 2.2 должен быть заполнен. Необходимо ввести количество минут от 0 до 59."
      }, Validate(pu6));

      // 999 hours and 0 minutes are accepted, so both bounds are inclusive.
      pu6.ActivityPeriods[0].Extra1 = 999;
      pu6.ActivityPeriods[0].Extra2 = 0;
      Assert.Empty(Validate(pu6));
    }

    [Fact]
    public void FullTimeExtrasAreNotRequiredInDebtForms()
    {
      db.ActivityTypeCodes["ВОДОЛАЗ"] = db.ActivityTypeCodes[Code];
      PU6DTO pu6 = ValidForm(PU6Type.InitialDebitor);
      pu6.ActivityTypeCode = "ВОДОЛАЗ";
      pu6.ActivityPeriods[0].ActivityTypeCode = "ВОДОЛАЗ";
      // A debtor form with a full-time code needs no hours or minutes.
      Assert.Empty(Validate(pu6));
    }

    [Theory]
    [InlineData(PU6Type.Cancel, 100, "Итого уплачено должно быть пустым.")]
    [InlineData(PU6Type.Initial, null, "Итого уплачено должно быть заполнено.")]
    public void Contribution(PU6Type type, int? contribution, string message)
    {
      PU6DTO pu6 = ValidForm(type);
      // InlineData cannot hold a decimal, so an int? is passed and a null stands for the empty
      // sentinel.
      pu6.Contribution = contribution ?? BaseDTO.Decimal_NullValue;
      Assert.Equal(new[] { message }, Validate(pu6));
    }

    [Fact]
    public void PaymentSumUpToFiveAverageSalaries()
    {
      PU6DTO pu6 = ValidForm();
      // With the fake average salary of 1000 the limit is 5 × 1000 = 5000. A payment of 5000 is
      // allowed and 5000.01 is not, and the message names the month.
      pu6.Contributions.Add(new ContributionDTO { Month = 2, PaymentSum = 5000 });
      pu6.Contributions.Add(new ContributionDTO { Month = 3, PaymentSum = 5000.01m });
      Assert.Equal(new[] { "Выплаты за 03.2020 превышают пятикратную величину средней заработной платы (5000.00)." }, Validate(pu6));
    }

    [Fact]
    public void PayerRegistrationAndLiquidationDates()
    {
      PU6DTO pu6 = ValidForm();
      // The registration message quotes GosRegDate rather than FSZNRegDate, and the liquidation
      // decision falls before the end of the quarter.
      pu6.Payer = new VELLABEXPayerDTO
      {
        FSZNRegDate = new DateTime(2020, 1, 10),
        GosRegDate = new DateTime(2020, 1, 5),
        LiqSolutionDate = new DateTime(2020, 3, 30)
      };
      // Without the date flag these payer dates are not checked.
      Assert.Empty(Validate(pu6));
      Assert.Equal(new[]
      {
        Prefix + "период работы начинается раньше даты регистрации плательщика (05.01.2020).",
        Prefix + "период работы заканчивается позже даты решения о ликвидации плательщика (30.03.2020)."
      }, Validate(pu6, true));

      pu6.Payer.GosRegDate = BaseDTO.DateTime_NullValue;
      pu6.Payer.FSZNRegDate = new DateTime(2020, 1, 1);
      pu6.Payer.LiqSolutionDate = BaseDTO.DateTime_NullValue;
      // With GosRegDate empty, an FSZNRegDate on or before the period's start passes, and an empty
      // liquidation date skips the end check.
      Assert.Empty(Validate(pu6, true));
    }

    /// <summary>
    /// A pack of forms whose sums are all filled.
    /// </summary>
    private static PackDTO ValidPack(params PU6DTO[] forms)
    {
      // The counts and totals are set from the forms themselves, so a fresh pack is consistent; an
      // empty pack keeps PackDTO's default sums.
      var pack = new PackDTO { PackNum = 15, PU6Type = PU6Type.Initial, Year = 2020, Quarter = 1, PU6Count = forms.Length };
      if (forms.Length > 0)
      {
        pack.PaymentSum = forms.Sum(f => f.PaymentSum);
        pack.ContributionSum = forms.Sum(f => f.ContributionSum);
        pack.Contribution = forms.Sum(f => f.Contribution);
      }
      foreach (PU6DTO pu6 in forms)
        pack.AddPU6(pu6);
      return pack;
    }

    private static PU6DTO PackForm(PU6Type type, decimal sum)
    {
      // The contribution of a pack form is one tenth of its payment.
      return new PU6DTO { PU6Type = type, Year = 2020, Quarter = 1, PaymentSum = sum, ContributionSum = sum / 10, Contribution = sum / 10 };
    }

    private List<RuleMessage> ValidatePack(PackDTO pack, bool checkRegAndLiqDates = false)
    {
      PU6Validator validator = Validator(checkRegAndLiqDates);
      // The pack check's result must agree with whether any message was reported.
      Assert.Equal(validator.CheckOnlyPackWithoutPU6Forms(pack), validator.ErrorMessages.Count == 0);
      return validator.ErrorMessages;
    }

    [Fact]
    public void PackTotalsMatchForms()
    {
      // A debtor form belongs in a pack of its main type, so this pack passes.
      PackDTO pack = ValidPack(PackForm(PU6Type.Initial, 100), PackForm(PU6Type.InitialDebitor, 200));
      Assert.Empty(ValidatePack(pack));

      // The added form has no sums, so the totals do not move; only the count and the altered
      // ContributionSum are reported.
      pack.AddPU6(new PU6DTO { PU6Type = PU6Type.Initial, Year = 2020, Quarter = 1 });
      pack.ContributionSum = 1;
      List<RuleMessage> messages = ValidatePack(pack);
      Assert.Equal(new[]
      {
        "Количество форм в пачке (3) не совпадает с количеством форм, указанным в пачке (2).",
        "Сумма начисленных взносов пачки не совпадает с суммой начисленных взносов форм пачки."
      }, messages.Select(m => m.Text));
      Assert.All(messages, m => Assert.Same(pack, m.Pack));

      // An empty pack whose count is 0 passes.
      Assert.Empty(ValidatePack(ValidPack()));
    }

    [Fact]
    public void PackFormsMatchPackTypeYearAndQuarter()
    {
      PU6DTO otherType = PackForm(PU6Type.Correct, 1);
      PU6DTO otherQuarter = PackForm(PU6Type.Initial, 1);
      otherQuarter.Quarter = 2;
      List<RuleMessage> messages = ValidatePack(ValidPack(PackForm(PU6Type.Initial, 1), otherType, otherQuarter));
      // Each mismatched form gets its own message, which points at that form.
      Assert.Equal(new[] { otherType, otherQuarter }, messages.Select(m => m.PU6));
      Assert.All(messages, m => Assert.Equal("Форма не соответствует пачке № 15 по типу формы, году или кварталу.", m.Text));
    }

    [Theory]
    [InlineData("2020-04-01", null, "Отчетный квартал пачки заканчивается раньше даты регистрации плательщика (01.04.2020).")]
    [InlineData(null, "2019-12-31", "Отчетный квартал пачки начинается позже даты решения о ликвидации плательщика (31.12.2019).")]
    public void PackQuarterAgainstPayerDates(string registration, string liquidation, string message)
    {
      PackDTO pack = ValidPack();
      // An empty pack is used; the registration falls after the quarter ends and the liquidation
      // before it starts, and both are reported only with the flag.
      pack.Payer = new VELLABEXPayerDTO
      {
        FSZNRegDate = registration == null ? BaseDTO.DateTime_NullValue : DateTime.Parse(registration),
        LiqSolutionDate = liquidation == null ? BaseDTO.DateTime_NullValue : DateTime.Parse(liquidation)
      };
      Assert.Empty(ValidatePack(pack));
      Assert.Equal(new[] { message }, ValidatePack(pack, true).Select(m => m.Text));
    }

    [Fact]
    public void FormatterGroupsMessagesByFormAndPack()
    {
      // One validator collects the messages of every call, so the formatter sees the pack and both
      // forms.
      PU6Validator validator = Validator();
      PU6DTO first = ValidForm();
      first.Phone = null;
      first.Contribution = BaseDTO.Decimal_NullValue;
      PU6DTO second = ValidForm();
      second.MName = null;
      second.Phone = "1";
      PackDTO pack = ValidPack();
      pack.PU6Count = 5;
      validator.CheckOnlyPackWithoutPU6Forms(pack);
      // A valid form adds no messages and no block to the text.
      Assert.True(validator.Check(ValidForm()));
      validator.Check(first);
      validator.Check(second);

      string nl = Environment.NewLine;
      // The pack block comes first, then the forms in the order they were checked. Each block has
      // a header and indented messages, and a blank line separates the blocks. The second header
      // lacks the middle name that was removed.
      Assert.Equal("Пачка № 15:" + nl
                   + "  - Количество форм в пачке (0) не совпадает с количеством форм, указанным в пачке (5)." + nl
                   + nl
                   + "Форма ПУ-6 3010185A001PB3 ИВАНОВ ИВАН ИВАНОВИЧ:" + nl
                   + "  - Неверный формат номера телефона." + nl
                   + "  - Итого уплачено должно быть заполнено." + nl
                   + nl
                   + "Форма ПУ-6 3010185A001PB3 ИВАНОВ ИВАН:" + nl
                   + "  - Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ." + nl
                   + "  - Неверный формат номера телефона." + nl,
                   ValidationLogFormatter.GetSimpleText(validator));

      var sb = new StringBuilder();
      // An empty message list writes nothing.
      ValidationLogFormatter.FormatPU6(sb, new List<RuleMessage>());
      Assert.Equal("", sb.ToString());
    }

    [Fact]
    public void FormatterTextForOneForm()
    {
      PU6Validator validator = Validator();
      PU6DTO pu6 = ValidForm();
      pu6.Phone = "";
      Assert.False(validator.Check(pu6));
      // A single form gives one block with no blank line after it.
      Assert.Equal("Форма ПУ-6 3010185A001PB3 ИВАНОВ ИВАН ИВАНОВИЧ:" + Environment.NewLine
                   + "  - Неверный формат номера телефона." + Environment.NewLine,
                   ValidationLogFormatter.GetErrorTextForOnePU6(validator));
    }

    /// <summary>
    /// The check job on the seeded database: a form on report row 1 passes, the same form with a
    /// wrong insurance number and a period past the quarter fails.
    /// </summary>
    [Fact]
    public void ViewModelChecksFormsOfDatabase()
    {
      TestDatabase.Create();
      var pu6DB = new PU6DB();
      // The number with a changed last character fails the format and journal rules, and a period
      // ending after the quarter fails the date rule.
      long validId = pu6DB.Save(SeededRowForm("3150885A001PB1", new DateTime(2025, 3, 31))).PU6Id;
      long invalidId = pu6DB.Save(SeededRowForm("3150885A001PB7", new DateTime(2025, 4, 2))).PU6Id;
      // The forms are read back from the database, so the check sees the stored values.
      var viewModel = new ValidationViewModel(new List<PU6DTO> { pu6DB.GetPU6Form(validId), pu6DB.GetPU6Form(invalidId) });
      var finished = new ManualResetEvent(false);
      viewModel.PropertyChanged += (sender, e) =>
      {
        // The job is taken as finished once PrintEnabled turns true.
        if (e.PropertyName == "PrintEnabled" && viewModel.PrintEnabled)
          finished.Set();
      };

      viewModel.Start();

      // The wait is capped at 30 seconds so that a hung job fails the test.
      Assert.True(finished.WaitOne(30000));
      Assert.Equal(2, viewModel.Done);
      Assert.Equal(1, viewModel.Errors);
      Assert.Equal(100, viewModel.Progress);
      Assert.All(viewModel.ErrorMessages, m => Assert.Equal(invalidId, m.PU6.PU6Id));
      Assert.Equal(new[]
      {
        "Неверный формат страхового номера.",
        "Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ.",
        Prefix + "Период деятельности выходит за границы текущего квартала."
      }, viewModel.ErrorMessages.Select(m => m.Text));
      Assert.StartsWith("Форма ПУ-6 3150885A001PB7 КОВАЛЁВ", viewModel.ErrorsText);
    }

    private static PU6DTO SeededRowForm(string ensuranceNum, DateTime periodEnd)
    {
      // These values fit the seeded report row, journal entry and dictionaries; only the number
      // and the period end vary between uses.
      var pu6 = new PU6DTO
      {
        PU6Type = PU6Type.Initial,
        Year = 2025,
        Quarter = 1,
        EnsuranceNum = ensuranceNum,
        LName = "КОВАЛЁВ",
        FName = "ДМИТРИЙ",
        MName = "СЕРГЕЕВИЧ",
        Phone = "8 (017) 222-33-44",
        ActivityTypeCode = "СПИСОК2",
        Tariff = 6.0m,
        VELLABEXProfessionId = 101,
        ProfessionCode = 19756,
        ProfessionSubCode = 1,
        SpecialMark1 = "С2/1/10/-/1/-/-",
        Contribution = 270m
      };
      pu6.ActivityPeriods.Add(new ActivityPeriodDTO(pu6)
      {
        DateFrom = new DateTime(2025, 1, 1),
        DateTo = periodEnd,
        ActivityTypeCode = pu6.ActivityTypeCode,
        SpecialMark1 = pu6.SpecialMark1,
        VELLABEXProfessionId = 101,
        ProfessionCode = 19756,
        ProfessionSubCode = 1
      });
      return pu6;
    }

    /// <summary>
    /// The dictionaries a valid form needs: the person, OKRB profession 1234 in force 2000-9999,
    /// mark 1/1/1/1/1, code ВРЕДН with tariff 5 from 2010, a report-row period over the whole
    /// quarter and an average salary of 1000.
    /// </summary>
    private class FakeDictionaries : ISpecialMarkDB, IActivityTypeCodeDB, IProfessionDB, IProfessionDetailDB, IPPSRowDB, IAverageSalaryDB, IPersonDB
    {
      /// <summary>
      /// This is the only profession detail code the fake knows; any detail type code is accepted
      /// with it.
      /// </summary>
      public const int DetailCode = 1;

      public readonly List<PersonDTO> Persons = new List<PersonDTO>
      {
        new PersonDTO { EnsuranceNumber = "3010185A001PB3", LastName = "ИВАНОВ", FirstName = "ИВАН", MiddleName = "ИВАНОВИЧ" }
      };
      /// <summary>
      /// The profession tests move BeginDate and RecExpireDate to test the in-force rule.
      /// </summary>
      public readonly ProfessionDTO Profession = new ProfessionDTO { OKRBCode = 1234, BeginDate = new DateTime(2000, 1, 1), RecExpireDate = DateTime.MaxValue };
      /// <summary>
      /// Each code maps to its tariff entries; tests copy the entry under a new key to make another
      /// code known.
      /// </summary>
      public readonly Dictionary<string, List<ActivityTypeCodeDTO>> ActivityTypeCodes = new Dictionary<string, List<ActivityTypeCodeDTO>>
      {
        { Code, new List<ActivityTypeCodeDTO> { new ActivityTypeCodeDTO { ActivityTypeCodeShortName = Code, Tariff = 5, BeginDate = new DateTime(2010, 1, 1), RecExpireDate = DateTime.MaxValue } } }
      };
      /// <summary>
      /// This single period is wide enough to hold the form's quarter.
      /// </summary>
      public readonly List<Period> ActualPeriods = new List<Period> { new Period(new DateTime(2019, 1, 1), new DateTime(2021, 12, 31)) };
      public bool SpecialMarkEnabled = true;
      /// <summary>
      /// Null by default, so the relation rule has no period to compare against and the valid form
      /// passes.
      /// </summary>
      public Period RelationPeriod;
      public object[] ActualPeriodsQuery;

      public PersonDTO GetPersonByEnsuranceNumber(string ensuranceNum)
      {
        // SingleOrDefault throws if two entries share a number, so tests keep at most one per
        // number.
        return Persons.SingleOrDefault(p => p.EnsuranceNumber == ensuranceNum);
      }

      public ProfessionDTO GetProfession(int okrbCode, int subcode, bool isOKRBProfession)
      {
        // It answers only when the subcode is the null sentinel and ignores the OKRB flag.
        return okrbCode == Profession.OKRBCode && BaseDTO.IsNullValue(subcode) ? Profession : null;
      }

      public ProfessionDetailDTO GetProfessionDetail(int professionDetailCode, int professionDetailTypeCode)
      {
        return professionDetailCode == DetailCode ? new ProfessionDetailDTO() : null;
      }

      public SpecialMarkDTO GetSpecialMark(string specialMarkCode)
      {
        return specialMarkCode == Mark ? new SpecialMarkDTO { SpecialMarkId = 7, SpecialMarkCode = Mark } : null;
      }

      public bool IsSpecialMarkEnabledForVELLABEXProfession(int specialMarkId, int okrbCode, int subcode, string activityTypeCode)
      {
        return SpecialMarkEnabled;
      }

      public Period GetProfessionToSpMarkRelationPeriod(int specialMarkId, int professionId)
      {
        // Id 7 is the one GetSpecialMark gives the known mark, and 10 is ValidForm's ProfessionId.
        return specialMarkId == 7 && professionId == 10 ? RelationPeriod : null;
      }

      public List<ActivityTypeCodeDTO> GetActivityTypeCodes(string activityTypeCode)
      {
        List<ActivityTypeCodeDTO> codes;
        // An unknown code gives an empty list, not null.
        return ActivityTypeCodes.TryGetValue(activityTypeCode, out codes) ? codes : new List<ActivityTypeCodeDTO>();
      }

      public List<Period> LoadActualPeriods(int payerId, string activityTypeCode, decimal tariff, int professionCode, bool isOkrb, int professionSubCode,
        string specialMark1, string specialMark2, int complexDoctorCode, int professionDetailCode, int professionDetailTypeCode)
      {
        // Only some arguments are recorded; payerId, the subcode, complexDoctorCode and the detail
        // type code are not.
        ActualPeriodsQuery = new object[] { activityTypeCode, tariff, professionCode, isOkrb, specialMark1, specialMark2, professionDetailCode };
        return ActualPeriods;
      }

      public decimal GetAverageSalary(int year, int month)
      {
        // Any year other than 2020 returns long.MaxValue, so the salary limit cannot be exceeded
        // there.
        return year == 2020 ? 1000 : long.MaxValue;
      }

      /// <summary>
      /// The lookups no rule in these tests calls throw, so an unexpected call fails the test.
      /// </summary>
      public List<SpecialMarkDTO> GetSpecialMarks(int professionCode, int quarter, int year) { throw new NotSupportedException(); }
      public ProfessionDTO GetProfession(int professionId, bool isOKRBProfession) { throw new NotSupportedException(); }
      public ProfessionDetailDTO GetProfessionDetailById(int professionDetailId) { throw new NotSupportedException(); }
      public List<ProfessionDetailDTO> GetProfessionDetailsByTypeCode(int professionDetailTypeCode) { throw new NotSupportedException(); }
      public VELLABEXRowDTO LoadRow(int rowId) { throw new NotSupportedException(); }
      public VELLABEXRowDTO LoadRow(int rowID, int reportID) { throw new NotSupportedException(); }
      public List<VELLABEXRowDTO> LoadReportRows(int reportID) { throw new NotSupportedException(); }
      public List<VELLABEXRowDTO> LoadAllRows(bool ascSort) { throw new NotSupportedException(); }
      public List<VELLABEXRowDTO> LoadAllRows(int payerId, bool ascSort) { throw new NotSupportedException(); }
      public List<VELLABEXRowDTO> LoadActualFromDB(DateTime startDate, DateTime endDate) { throw new NotSupportedException(); }
      public List<Period> LoadActualPeriodsForOldPU6(int payerId, string activityTypeCode, int? professionCode) { throw new NotSupportedException(); }
      public List<Period> LoadActualPeriods(int payerId) { throw new NotSupportedException(); }
      public bool IsExistReportRow(int payerId) { throw new NotSupportedException(); }
      public List<AverageSalaryDTO> GetAverageSalaries(int year) { throw new NotSupportedException(); }
      public int[] GetMinAndMaxYear() { throw new NotSupportedException(); }
      public void SaveAverageSalary(int year, List<AverageSalaryDTO> salaries) { throw new NotSupportedException(); }
      public PersonDTO GetPerson(long pupid) { throw new NotSupportedException(); }
      public List<PersonDTO> GetPayerPersons(int payerId) { throw new NotSupportedException(); }
    }
  }
}
