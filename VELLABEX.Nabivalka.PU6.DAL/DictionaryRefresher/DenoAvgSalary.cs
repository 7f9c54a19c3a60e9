/*
 * One tblAverageSalary row in memory, keyed by year and month; a NULL Value is held as
 * Decimal.MinValue.
 */
using System;

namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
	class DenoAvgSalary
	{
		public int Year { get; set; }

		public int Month { get; set; }

		public Decimal Value { get; set; }
	}
}
