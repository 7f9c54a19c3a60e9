/*
 * Declares lookups in the labour-character reference by id, by type code, or by code and type code
 * together.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Справочник характера труда.
    /// </summary>
    public interface IProfessionDetailDB
    {
        ProfessionDetailDTO GetProfessionDetailById(int professionDetailId);
        List<ProfessionDetailDTO> GetProfessionDetailsByTypeCode(int professionDetailTypeCode);
        /// <summary>
        /// ProfessionDetailRule treats a null result here as an unknown entry.
        /// </summary>
        ProfessionDetailDTO GetProfessionDetail(int professionDetailCode, int professionDetailTypeCode);
    }
}
