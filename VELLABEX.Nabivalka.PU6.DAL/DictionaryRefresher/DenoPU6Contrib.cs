/*
 * One TBLPU6Contribution row in memory; NULL amounts and a NULL tariff are held as
 * Decimal.MinValue.
 */
namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
	class DenoPU6Contrib
	{
		public long Id { get; set; }
		public long PU6Id { get; set; }
		public decimal PaymentSum { get; set; }
		public decimal ContributionSum { get; set; }
		public decimal Tariff { get; set; }
	}
}
