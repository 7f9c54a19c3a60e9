/*
 * Declares finding insured persons by insurance number, by pupid, or by payer id.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Поиск застрахованных лиц.
    /// </summary>
    public interface IPersonDB
    {
        PersonDTO GetPersonByEnsuranceNumber(string ensuranceNum);
        PersonDTO GetPerson(long pupid);
        List<PersonDTO> GetPayerPersons(int payerId);
    }
}
