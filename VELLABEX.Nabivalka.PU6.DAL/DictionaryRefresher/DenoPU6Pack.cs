/*
 * One tblPU6Pack row in memory; NULL amounts are held as Decimal.MinValue.
 */
namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
	class DenoPU6Pack
	{
		public long Id { get; set; }
		public decimal PaymentSum { get; set; }
		public decimal ContributionSum { get; set; }
		public decimal Contribution { get; set; }
	}
}
