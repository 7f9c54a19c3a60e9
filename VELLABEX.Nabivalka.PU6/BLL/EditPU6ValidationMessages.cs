/*
 * Holds the user-facing texts, in Russian, that are reported when an edited PU-6 form fails
 * validation: insured-person lookup, contribution totals, activity periods, extra indicators and
 * phone format. All members are public const strings, so their values are copied into any code
 * that compiles against them, and a changed text only shows up after that code is rebuilt.
 */
namespace VELLABEX.Nabivalka.PU6.BLL
{
    public class EditPU6ValidationMessages
    {
        public const string EnsuranceNumberError                = "Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ.";
        public const string ContributionEmptyError              = "Итого уплачено должно быть пустым.";
        public const string ContributionFillError               = "Итого уплачено должно быть заполнено.";
        public const string ActivityPeriodCountInRejectionError = "В отменяющей форме может быть только одна запись о стаже.";
        public const string ActivityPeriodCountInDebtError = "В данном типе формы может быть только одна запись о стаже.";
        public const string ActivityPeriodEmptyStartDateInRejectionError = "Для типа формы отменяющая дата начала не заполняется.";
        public const string ActivityPeriodEmptyEndDateInRejectionError = "Для типа формы отменяющая дата окончания не заполняется.";
        public const string ActivityPeriodDatesOutOfQuarterError = "Период деятельности выходит за границы текущего квартала.";
        public const string ActivityPeriodDateMustBeEmpty = "Данное поле должно быть пустым.";
        public const string ActivityPeriodCrossingError = "Пересечение с другим периодом деятельности.";
        public const string ActivityPeriodStartDateGreaterThanEndDateError = "Начало периода позже конца периода.";
        public const string ActivityPeriodFillStartDateError = "Начало периода работы должно быть заполнено.";
        public const string ActivityPeriodFillEndDateError = "Окончание периода работы должно быть заполнено.";
        public const string ActivityPeriodWithReportRowError = "Данный период не соответствует актуальному периоду профессии по перечню.";
        /// <summary>
        /// Ends with a colon and no trailing space, so any text joined after it has to bring its
        /// own separator.
        /// </summary>
        public const string ActivityPeriodActualPeriodInfo = "Актуальный период профессии по перечню равен:";
        public const string ActivityPeriodFillExtra1Error = "Дополнительный показатель 2.1 должен быть заполнен.";
        public const string ActivityPeriodFillExtra2Error = "Дополнительный показатель 2.2 должен быть заполнен.";
        public const string ActivityPeriodInvalidExtra1Error = "Недопустимое значение дополнительного показателя 2.1.";
        public const string ActivityPeriodFillActivityTypeCodeError = "Код вида деятельности должен быть заполнен.";
        public const string ActivityPeriodCompatibleActivityTypeCodeError = "В одной форме не могут одновременно содержаться данные коды вида деятельности.";
        public const string PhoneInvalidError = "Неверный формат номера телефона.";
        /// <summary>
        /// The limit of 999 hours lives only in this text; if the accepted maximum changes, this
        /// message has to be edited by hand to match.
        /// </summary>
        public const string ActivityPeriodFillExtra1Hour = "Необходимо ввести количество часов(не более 999).";
        public const string ActivityPeriodFillExtra1Day = "Необходимо ввести количество дней.";
        /// <summary>
        /// Lists the only two accepted route codes and their meanings inside the text itself: 1 for
        /// city and 2 for suburban.
        /// </summary>
        public const string ActivityPeriodFillExtra1Route = "Необходимо ввести 1 или 2(1 - городской маршрут, 2 - пригородный маршрут).";
        /// <summary>
        /// States the minute range 0 to 59 inclusive, the same closed range as the minutes of an
        /// hour.
        /// </summary>
        public const string ActivityPeriodFillExtra2Minute = "Необходимо ввести количество минут от 0 до 59.";
    }
}
