/*
 * Declares listing marks for a profession, quarter and year, and finding a mark by code. It also
 * declares checking a mark against a list profession and reading a relation period.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Справочник особых показателей.
    /// </summary>
    public interface ISpecialMarkDB
    {
        List<SpecialMarkDTO> GetSpecialMarks(int professionCode, int quarter, int year);
        SpecialMarkDTO GetSpecialMark(string specialMarkCode);
        bool IsSpecialMarkEnabledForVELLABEXProfession(int specialMarkId, int okrbCode, int subcode, string activityTypeCode);
        /// <summary>
        /// SpecialMarkRule treats a null result as "no relation" and skips the check.
        /// </summary>
        Period GetProfessionToSpMarkRelationPeriod(int specialMarkId, int professionId);
    }
}
