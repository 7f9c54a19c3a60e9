/*
 * Declares loading list rows one at a time, per report, or all at once. It also declares loading
 * the periods in which rows apply, filtered by payer and by the profession and mark attributes a
 * form carries.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Строки перечней рабочих мест и периоды их действия.
    /// </summary>
    public interface IPPSRowDB
    {
        VELLABEXRowDTO LoadRow(int rowId);
        /// <summary>
        /// This overload also restricts the row to the given report.
        /// </summary>
        VELLABEXRowDTO LoadRow(int rowID, int reportID);
        List<VELLABEXRowDTO> LoadReportRows(int reportID);
        List<VELLABEXRowDTO> LoadAllRows(bool ascSort);
        List<VELLABEXRowDTO> LoadAllRows(int payerId, bool ascSort);
        List<VELLABEXRowDTO> LoadActualFromDB(DateTime startDate, DateTime endDate);
        /// <summary>
        /// Takes every attribute that identifies a row. IPeriodDB.GetPeriods has the same filter
        /// without the payer.
        /// </summary>
        List<Period> LoadActualPeriods(int payerId, string activityTypeCode, decimal tariff, int professionCode, bool isOkrb, int professionSubCode, string specialMark1, string specialMark2, int complexDoctorCode, int professionDetailCode, int professionDetailTypeCode);
        List<Period> LoadActualPeriodsForOldPU6(int payerId, string activityTypeCode, int? professionCode);
        List<Period> LoadActualPeriods(int payerId);
        bool IsExistReportRow(int payerId);
    }
}
