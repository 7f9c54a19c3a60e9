namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Вид дополнительных показателей 2.1 и 2.2 для кода вида деятельности.
    /// </summary>
    public enum Extra2Type
    {
        /// <summary>
        /// Показатели не заполняются.
        /// </summary>
        None = 0,
        /// <summary>
        /// Часы (2.1) и минуты (2.2).
        /// </summary>
        FullTime = 1,
        /// <summary>
        /// Количество дней (2.1).
        /// </summary>
        Simple = 2,
        /// <summary>
        /// Вид маршрута (2.1): 1 - городской, 2 - пригородный.
        /// </summary>
        Passenger = 3
    }
}
