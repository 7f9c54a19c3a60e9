namespace VELLABEX.Domain.Base
{
    /// <summary>
    /// Marks a data source that the validation context can hold.
    /// </summary>
    public interface IValidationContextItem
    {
    }
}
