namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Тип формы ПУ-6. Числа совпадают с кодами, которые сравнивают шаблоны печати:
    /// 1 и 5 - исходная, 2 и 7 - корректирующая, 3 - отменяющая, 4 и 6 - назначение пенсии.
    /// </summary>
    public enum PU6Type
    {
        /// <summary>
        /// Тип не задан (в БД - NULL; в фильтре - все типы).
        /// </summary>
        Undefined = 0,
        Initial = 1,
        Correct = 2,
        Cancel = 3,
        Appointment = 4,
        InitialDebitor = 5,
        AppointmentDebitor = 6,
        CorrectDebitor = 7
    }
}
