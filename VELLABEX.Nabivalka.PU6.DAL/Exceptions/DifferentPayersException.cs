/*
 * Defines an exception that can name the other payer involved through an integer id and UNP. Three
 * constructors follow the usual exception pattern, and three more also set both payer values, with
 * an optional message and inner exception.
 */
using System;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Exceptions
{
    /// <summary>
    /// Thrown when records belong to another payer; carries that payer's id and UNP.
    /// </summary>
    public class DifferentPayersException : ApplicationException
    {
        /// <summary>
        /// The setters are private, so both values are fixed once a constructor has run and code
        /// that catches the exception can only read them.
        /// </summary>
        public int OtherPayerId { get; private set; }
        public int OtherPayerUNP { get; private set; }

        public DifferentPayersException()
        {
            
        }

        public DifferentPayersException(string message)
            : base(message)
        {
            
        }

        public DifferentPayersException(string message, Exception innerException)
            : base(message, innerException)
        {
            
        }


        /// <summary>
        /// Both values stay zero with the plain constructors.
        /// </summary>
        public DifferentPayersException(int otherPayerId,int otherPayerUNP)
        {
            // No base constructor is named here, so Message falls back to the base class default.
            this.OtherPayerId = otherPayerId;
            this.OtherPayerUNP = otherPayerUNP;
        }

        public DifferentPayersException(string message, int otherPayerId, int otherPayerUNP)
            : base(message)
        {
            this.OtherPayerId = otherPayerId;
            this.OtherPayerUNP = otherPayerUNP;

        }

        public DifferentPayersException(string message, Exception innerException, int otherPayerId, int otherPayerUNP)
            : base(message, innerException)
        {
            this.OtherPayerId = otherPayerId;
            this.OtherPayerUNP = otherPayerUNP;

        }
    }
}
