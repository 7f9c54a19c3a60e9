/*
 * Contract for listing professions valid in a given period, or all of them for rejection forms.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.DAL
{
	/// <summary>
	/// Профессии для отчета ПУ-6
	/// </summary>
	public interface IPU6ProfessionDB
	{
		List<PU6ProfessionModel> GetActualProfession(DateTime startDate, DateTime endDate);

		List<PU6ProfessionModel> GetActualProfessionForRejectionForm();
	}
}
