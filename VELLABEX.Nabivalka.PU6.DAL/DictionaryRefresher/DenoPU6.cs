/*
 * One tblPU6 row in memory; a NULL pack id is held as long.MinValue and a NULL amount as
 * Decimal.MinValue.
 */
namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
	class DenoPU6
	{
		public long Id { get; set; }
		public long PU6PackId { get; set; }

		public decimal PaymentSum { get; set; }
		public decimal ContributionSum { get; set; }
		public decimal Contribution { get; set; }
	}
}
