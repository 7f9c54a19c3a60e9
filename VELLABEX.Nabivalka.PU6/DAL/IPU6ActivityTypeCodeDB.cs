/*
 * Contract for getting activity type codes with tariffs for a profession and special mark, either
 * within a period or, for rejection forms, without dates.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.DAL
{
	/// <summary>
	/// Коды видов деятельности и тарифы для отчета ПУ-6
	/// </summary>
	public interface IPU6ActivityTypeCodeDB
	{
		List<ActivityTypeCode_Tariff> GetActivityTypeCodes(DateTime startDate, DateTime endDate, PU6ProfessionModel pu6ProfessionModel, PU6SpecialMarkModel pu6SpecialMarkModel);

		List<ActivityTypeCode_Tariff> GetActivityTypeCodesForRejectionForm(PU6ProfessionModel pu6ProfessionModel, PU6SpecialMarkModel pu6SpecialMarkModel);
	}
}
