using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Плательщик страховых взносов (TBLPAYER).
    /// </summary>
    public class VELLABEXPayerDTO
    {
        public VELLABEXPayerDTO()
        {
            PayerId = BaseDTO.Int_NullValue;
            UNP = BaseDTO.Int_NullValue;
            FSZNRegDate = BaseDTO.DateTime_NullValue;
            GosRegDate = BaseDTO.DateTime_NullValue;
            DoNotCheckRegAndLiqDates = BaseDTO.Int_NullValue;
            LiqSolutionDate = BaseDTO.DateTime_NullValue;
            PayerStateCode = BaseDTO.Int_NullValue;
        }

        /// <summary>
        /// Учетный номер плательщика.
        /// </summary>
        public int PayerId { get; set; }
        public int UNP { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// Дата постановки на учет в ФСЗН.
        /// </summary>
        public DateTime FSZNRegDate { get; set; }
        /// <summary>
        /// Дата государственной регистрации.
        /// </summary>
        public DateTime GosRegDate { get; set; }
        /// <summary>
        /// 1 - не проверять даты регистрации и ликвидации.
        /// </summary>
        public int DoNotCheckRegAndLiqDates { get; set; }
        /// <summary>
        /// Дата решения о ликвидации.
        /// </summary>
        public DateTime LiqSolutionDate { get; set; }
        public int PayerStateCode { get; set; }

        /// <summary>
        /// Проверять ли даты регистрации и ликвидации (не отключено флагом DoNotCheckRegAndLiqDates = 1).
        /// </summary>
        public bool IsCheckRegAndLiqDates
        {
            get { return DoNotCheckRegAndLiqDates != 1; }
        }
    }
}
