/*
 * Holds one month's payment and contribution sums for a form, together with the tariff. Every
 * numeric field starts as a BaseDTO null value, so an unfilled record can be told apart from one
 * holding zeros.
 */
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Начисление за месяц по форме ПУ-6 (tblPU6Contribution).
    /// </summary>
    public class ContributionDTO
    {
        public ContributionDTO()
        {
            PU6CId = BaseDTO.Long_NullValue;
            PU6Id = BaseDTO.Long_NullValue;
            PUPId = BaseDTO.Long_NullValue;
            PayerId = BaseDTO.Int_NullValue;
            Year = BaseDTO.Int_NullValue;
            Month = BaseDTO.Int_NullValue;
            PaymentSum = BaseDTO.Decimal_NullValue;
            ContributionSum = BaseDTO.Decimal_NullValue;
            Tariff = BaseDTO.Decimal_NullValue;
        }

        public long PU6CId { get; set; }
        public long PU6Id { get; set; }
        public long PUPId { get; set; }
        public int PayerId { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// Месяц 1-12.
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// PaymentSum, ContributionSum and Tariff are stored separately, and nothing here derives
        /// one from the others.
        /// </summary>
        public decimal PaymentSum { get; set; }
        public decimal ContributionSum { get; set; }
        public decimal Tariff { get; set; }
    }
}
