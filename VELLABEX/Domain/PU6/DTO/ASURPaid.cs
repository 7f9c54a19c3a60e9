/*
 * Holds one quarter's transfer amounts: a year-to-date total and three monthly sums.
 */
using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Данные о перечислениях за квартал (tblASURPaid).
    /// </summary>
    public class ASURPaid : BaseDTO
    {
        public ASURPaid()
        {
            // Id starts at the null value, so a fresh object reports IsNew until a stored id is
            // assigned.
            Id = Int_NullValue;
            EditDate = DateTime_NullValue;
        }

        public int Id { get; set; }
        /// <summary>
        /// Year and Quarter are strings here, unlike the integer fields of PU6DTO.
        /// </summary>
        public string Year { get; set; }
        public string Quarter { get; set; }
        /// <summary>
        /// Перечислено с начала года.
        /// </summary>
        public decimal PayedYear { get; set; }
        public decimal Month1 { get; set; }
        public decimal Month2 { get; set; }
        public decimal Month3 { get; set; }
        public DateTime EditDate { get; set; }

        public override bool IsNew()
        {
            return IsNullValue(Id);
        }
    }
}
