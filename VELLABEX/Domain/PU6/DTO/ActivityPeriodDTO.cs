/*
 * Holds one work-experience record of a form, with its dates and profession attributes, plus a
 * link back to the form that owns it. The constructor needs that form. It marks every numeric and
 * date field as unset with BaseDTO null values and leaves strings and IsOKRB at their defaults.
 * Validation rules test these null values to tell an empty field from a real one, for example
 * RuleUtils.IsEmpty on DateFrom and DateTo.
 */
using System;
using System.Globalization;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Период стажа формы ПУ-6 (tblPU6ActivityPeriod).
    /// </summary>
    public class ActivityPeriodDTO
    {
        public ActivityPeriodDTO(PU6DTO pu6)
        {
            PU6 = pu6;
            PU6AId = BaseDTO.Long_NullValue;
            PU6Id = BaseDTO.Long_NullValue;
            PUPId = BaseDTO.Long_NullValue;
            DateFrom = BaseDTO.DateTime_NullValue;
            DateTo = BaseDTO.DateTime_NullValue;
            ProfessionCode = BaseDTO.Int_NullValue;
            ProfessionSubCode = BaseDTO.Int_NullValue;
            ProfessionDetailCode = BaseDTO.Int_NullValue;
            ComplexDoctorCode = BaseDTO.Int_NullValue;
            Extra1 = BaseDTO.Int_NullValue;
            Extra2 = BaseDTO.Int_NullValue;
            VELLABEXProfessionId = BaseDTO.Int_NullValue;
            ProfessionId = BaseDTO.Int_NullValue;
            ProfessionDetailId = BaseDTO.Int_NullValue;
        }

        /// <summary>
        /// Форма, которой принадлежит период.
        /// </summary>
        public PU6DTO PU6 { get; set; }
        /// <summary>
        /// This is the record's own key. PU6Id and PUPId are further link fields.
        /// </summary>
        public long PU6AId { get; set; }
        public long PU6Id { get; set; }
        public long PUPId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string ActivityTypeCode { get; set; }
        public string ProfessionCodeText { get; set; }
        public int ProfessionCode { get; set; }
        public int ProfessionSubCode { get; set; }
        public int ProfessionDetailCode { get; set; }
        public int ComplexDoctorCode { get; set; }
        /// <summary>
        /// Decides whether FullProfessionCode appends the subcode. Going by the matching field on
        /// PU6DTO, it also selects ProfessionId over VELLABEXProfessionId.
        /// </summary>
        public bool IsOKRB { get; set; }
        public string SpecialMark1 { get; set; }
        public string SpecialMark2 { get; set; }
        /// <summary>
        /// Дополнительный показатель 2.1.
        /// </summary>
        public int Extra1 { get; set; }
        /// <summary>
        /// Дополнительный показатель 2.2.
        /// </summary>
        public int Extra2 { get; set; }
        public int VELLABEXProfessionId { get; set; }
        public int ProfessionId { get; set; }
        public int ProfessionDetailId { get; set; }

        /// <summary>
        /// Код профессии для печати: код ОКРБ, у профессии не из ОКРБ - с кодом группы через точку
        /// (1234.5).
        /// </summary>
        public string FullProfessionCode
        {
            get
            {
                // An unset code prints as an empty string, not as the digits of the null value.
                if (BaseDTO.IsNullValue(ProfessionCode))
                {
                    return string.Empty;
                }
                string code = ProfessionCode.ToString(CultureInfo.InvariantCulture);
                // Example: code 1234 with subcode 5 and IsOKRB false gives "1234.5". With IsOKRB
                // true, or with an unset subcode, the result is "1234".
                if (!IsOKRB && !BaseDTO.IsNullValue(ProfessionSubCode))
                {
                    code += "." + ProfessionSubCode.ToString(CultureInfo.InvariantCulture);
                }
                return code;
            }
        }
    }
}
