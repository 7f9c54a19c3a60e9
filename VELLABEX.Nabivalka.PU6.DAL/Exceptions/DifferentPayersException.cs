using System;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Exceptions
{
    /// <summary>
    /// Thrown when records belong to another payer; carries that payer's id and UNP.
    /// </summary>
    public class DifferentPayersException : ApplicationException
    {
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
        /// The first argument is stored as OtherPayerId despite its parameter name; both values
        /// stay zero with the plain constructors.
        /// </summary>
        public DifferentPayersException(int otherPersonId,int otherPayerUNP)
        {
            this.OtherPayerId = otherPersonId;
            this.OtherPayerUNP = otherPayerUNP;
        }

        public DifferentPayersException(string message, int otherPersonId, int otherPayerUNP)
            : base(message)
        {
            this.OtherPayerId = otherPersonId;
            this.OtherPayerUNP = otherPayerUNP;

        }

        public DifferentPayersException(string message, Exception innerException, int otherPersonId, int otherPayerUNP)
            : base(message, innerException)
        {
            this.OtherPayerId = otherPersonId;
            this.OtherPayerUNP = otherPayerUNP;

        }
    }
}
