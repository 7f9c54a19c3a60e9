/*
 * An ApplicationException that can carry a PersonDTO in ExistingPerson, alongside the usual
 * constructors that take a message and an inner exception.
 */
using System;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Exceptions
{
    public class DuplicatedEnsuranceNumException :ApplicationException
    {
        /// <summary>
        /// Set only by the three constructors that take a PersonDTO; the other three constructors
        /// leave it null.
        /// </summary>
        public PersonDTO ExistingPerson { get; private set; }

        public DuplicatedEnsuranceNumException()
        {
            
        }

        public DuplicatedEnsuranceNumException(string message)
            : base(message)
        {
            
        }


        public DuplicatedEnsuranceNumException(string message,Exception innerException)
            : base(message, innerException)
        {
            
        }

        /// <summary>
        /// Passes no message to the base class, so Message falls back to the base default text.
        /// </summary>
        public DuplicatedEnsuranceNumException(PersonDTO existingPerson)
        {
            this.ExistingPerson = existingPerson;
        }

        public DuplicatedEnsuranceNumException(string message,PersonDTO existingPerson)
            : base(message)
        {
            this.ExistingPerson = existingPerson;
        }

        public DuplicatedEnsuranceNumException(string message,Exception innerException,PersonDTO existingPerson)
            : base(message, innerException)
        {
            this.ExistingPerson = existingPerson;
        }
    }
}
