/*
 * An ApplicationException with the three standard constructors: one with no arguments, one with a
 * message, and one with a message and an inner exception. It adds no members or state of its own.
 */
using System;

namespace VELLABEX.Nabivalka.PU6.DAL.Exceptions
{
    public class PayerDoesNotExistException : ApplicationException
    {
        public PayerDoesNotExistException()
        {
            
        }

        public PayerDoesNotExistException(string message)
            : base(message)
        {
            
        }

        public PayerDoesNotExistException(string message, Exception innerException)
            : base(message, innerException)
        {
            
        }
    }
}
