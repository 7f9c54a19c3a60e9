/*
 * Declares fetching the periods of list rows that match an activity type code, a tariff and a full
 * set of profession, mark, doctor and labour-character attributes.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Периоды действия строк перечня.
    /// </summary>
    public interface IPeriodDB
    {
        List<Period> GetPeriods(string activityTypeCode, decimal tariff, int professionCode, bool isOkrb,
            int professionSubCode, string specialMark1, string specialMark2, int complexDoctorCode, int professionDetailCode, int professionDetailTypeCode);
    }
}
