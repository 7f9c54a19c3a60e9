/*
 * Declares listing, searching, fetching, saving and deleting persons in the client journal. The
 * methods that change data return a bool.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Журнал застрахованных лиц клиентского приложения.
    /// </summary>
    public interface IClientPersonDB
    {
        List<PersonDTO> GetPersons();
        List<PersonDTO> GetPersons(string ensuranceNum, string lastName, string firstName, string middleName);
        /// <summary>
        /// Takes first-name and middle-name initials rather than full names, unlike the search
        /// overload above.
        /// </summary>
        PersonDTO GetPerson(string ensuranceNum, string lName, string fNameInitial, string mNameInitial);
        bool SavePerson(PersonDTO person);
        bool DeletePerson(PersonDTO person);
        bool DeleteAllPersons();
    }
}
