/*
 * Holds one month's average salary. Year, month and value all start as BaseDTO null values until
 * they are filled.
 */
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Средняя заработная плата за месяц (tblAverageSalary).
    /// </summary>
    public class AverageSalaryDTO
    {
        public AverageSalaryDTO()
        {
            Year = BaseDTO.Int_NullValue;
            Month = BaseDTO.Int_NullValue;
            Value = BaseDTO.Decimal_NullValue;
        }

        public int Year { get; set; }
        public int Month { get; set; }
        public decimal Value { get; set; }
    }
}
