/*
 * Contract for listing the special mark pairs of one profession, within a given period or, for
 * rejection forms, without a period.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.DAL
{
	/// <summary>
	/// Особые отметки для отчета ПУ-6
	/// </summary>
	public interface IPU6SpecialMarkDB
	{
		List<PU6SpecialMarkModel> GetActualSpecialMark(DateTime startDate, DateTime endDate, PU6ProfessionModel pu6ProfessionModel);

		List<PU6SpecialMarkModel> GetActualSpecialMarkForRejectionForm(PU6ProfessionModel pu6ProfessionModel);
	}
}
