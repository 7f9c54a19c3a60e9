namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Результат проверки формы ПУ-6.
    /// </summary>
    public enum PU6ValidStatus
    {
        VALID,
        INVALID,
        NOTCHECKED
    }
}
