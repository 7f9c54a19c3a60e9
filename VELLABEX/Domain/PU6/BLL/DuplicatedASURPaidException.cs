using System;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// За год и квартал уже есть запись о перечислениях.
    /// </summary>
    public class DuplicatedASURPaidException : ApplicationException
    {
        public DuplicatedASURPaidException(string message)
            : base(message)
        {
        }
    }
}
