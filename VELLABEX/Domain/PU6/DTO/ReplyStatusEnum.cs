namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Статус ответа на перечень (значения хранятся в vellabexStatus).
    /// </summary>
    public enum ReplyStatusEnum
    {
        /// <summary>
        /// Перечень не принят.
        /// </summary>
        WRONG = 4,
        /// <summary>
        /// Перечень принят.
        /// </summary>
        NO_APPOINTMENT = 5
    }
}
