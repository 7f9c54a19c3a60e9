using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Тарифы кодов видов деятельности.
    /// </summary>
    public interface IActivityTypeCodeDB
    {
        List<ActivityTypeCodeDTO> GetActivityTypeCodes(string activityTypeCode);
    }
}
