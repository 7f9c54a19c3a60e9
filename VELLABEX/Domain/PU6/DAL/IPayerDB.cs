/*
 * Declares reading and saving payer data, checking whether any payer is stored, and finding the
 * payers linked to an insured person.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Сведения о плательщике.
    /// </summary>
    public interface IPayerDB
    {
        VELLABEXPayerDTO GetPayer(int payerID);
        bool SavePayer(VELLABEXPayerDTO payer);
        bool PayerExists();
        List<VELLABEXPayerDTO> GetPersonPayers(string ensuranceNum);
        VELLABEXPayerDTO GetPreviousPayer(VELLABEXPayerDTO payer, PersonDTO person);
    }
}
