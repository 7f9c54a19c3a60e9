/*
 * Holds one pack of PU-6 forms together with its payer, period, totals and quarter payment data,
 * as a plain mutable holder. The constructor marks every numeric and date field with the matching
 * BaseDTO null value, so a value that was never loaded can be told apart from a real zero. It also
 * starts an empty form list, which AddPU6 appends to.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Пачка форм ПУ-6 (tblPU6Pack) с итогами и данными о перечислениях за квартал.
    /// </summary>
    public class PackDTO
    {
        public PackDTO()
        {
            PU6PackId = BaseDTO.Long_NullValue;
            PackNum = BaseDTO.Long_NullValue;
            PayerId = BaseDTO.Int_NullValue;
            Year = BaseDTO.Int_NullValue;
            Quarter = BaseDTO.Int_NullValue;
            PaymentSum = BaseDTO.Decimal_NullValue;
            ContributionSum = BaseDTO.Decimal_NullValue;
            Contribution = BaseDTO.Decimal_NullValue;
            PU6Count = BaseDTO.Int_NullValue;
            CreationDate = BaseDTO.DateTime_NullValue;
            PayedYear = BaseDTO.Decimal_NullValue;
            ASURPaidMonth1 = BaseDTO.Decimal_NullValue;
            ASURPaidMonth2 = BaseDTO.Decimal_NullValue;
            ASURPaidMonth3 = BaseDTO.Decimal_NullValue;
            // The list is created here so that AddPU6 can append without a null check. If PU6Forms
            // is later set to null through its setter, AddPU6 throws NullReferenceException.
            PU6Forms = new List<PU6DTO>();
        }

        public long PU6PackId { get; set; }
        public long PackNum { get; set; }
        public int PayerId { get; set; }
        /// <summary>
        /// UNN and PayerName are set separately from Payer, and nothing in this class copies values
        /// between them.
        /// </summary>
        public string UNN { get; set; }
        public string PayerName { get; set; }
        /// <summary>
        /// The constructor leaves PU6Type unset, so a new pack has the enum default, Undefined (0).
        /// </summary>
        public PU6Type PU6Type { get; set; }
        public int Year { get; set; }
        public int Quarter { get; set; }
        public decimal PaymentSum { get; set; }
        public decimal ContributionSum { get; set; }
        public decimal Contribution { get; set; }
        public int PU6Count { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Перечислено с начала года.
        /// </summary>
        public decimal PayedYear { get; set; }
        public decimal ASURPaidMonth1 { get; set; }
        public decimal ASURPaidMonth2 { get; set; }
        public decimal ASURPaidMonth3 { get; set; }

        public VELLABEXPayerDTO Payer { get; set; }
        public List<PU6DTO> PU6Forms { get; set; }

        /// <summary>
        /// Добавляет форму в пачку.
        /// </summary>
        public void AddPU6(PU6DTO pu6)
        {
            // Appends the form as given, with no null or duplicate check. PU6Count and the sums
            // are not updated here.
            PU6Forms.Add(pu6);
        }
    }
}
