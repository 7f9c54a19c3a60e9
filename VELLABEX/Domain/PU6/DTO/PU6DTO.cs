/*
 * Holds one PU-6 form: its header, profession and mark fields, and its lists of experience records
 * and monthly contributions. The constructor sets numeric and date fields to BaseDTO null values
 * and creates empty lists, so code reading a fresh form can test for unset values and loop over
 * the lists. The list setters still accept null. The validation rules read these fields, and
 * RuleMessage builds a near-empty form to carry pack-level messages. ChangePU6TypeAccordingServer
 * maps debtor types to their base types in place.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Форма ПУ-6 (строка tblPU6 с периодами стажа и начислениями).
    /// Незаполненные поля содержат null-значения BaseDTO.
    /// </summary>
    public class PU6DTO
    {
        public PU6DTO()
        {
            PU6Id = BaseDTO.Long_NullValue;
            PU6PackId = BaseDTO.Long_NullValue;
            PUPId = BaseDTO.Long_NullValue;
            PayerId = BaseDTO.Int_NullValue;
            Year = BaseDTO.Int_NullValue;
            Quarter = BaseDTO.Int_NullValue;
            Tariff = BaseDTO.Decimal_NullValue;
            PaymentSum = BaseDTO.Decimal_NullValue;
            ContributionSum = BaseDTO.Decimal_NullValue;
            Contribution = BaseDTO.Decimal_NullValue;
            ActivityPeriodCount = BaseDTO.Int_NullValue;
            ContributionCount = BaseDTO.Int_NullValue;
            FillDate = BaseDTO.DateTime_NullValue;
            // Only one of VELLABEXProfessionId and ProfessionId applies, chosen by IsOKRB.
            // SpecialMarkRule reads the one that matches.
            VELLABEXProfessionId = BaseDTO.Int_NullValue;
            ProfessionId = BaseDTO.Int_NullValue;
            ProfessionDetailId = BaseDTO.Int_NullValue;
            ProfessionDetailCode = BaseDTO.Int_NullValue;
            ComplexDoctorCode = BaseDTO.Int_NullValue;
            ProfessionCode = BaseDTO.Int_NullValue;
            ProfessionSubCode = BaseDTO.Int_NullValue;
            // RuleUtils.GetActivityPeriods still guards against a null list, because this setter
            // allows one.
            ActivityPeriods = new List<ActivityPeriodDTO>();
            Contributions = new List<ContributionDTO>();
        }

        public long PU6Id { get; set; }
        public long PU6PackId { get; set; }
        /// <summary>
        /// Идентификатор застрахованного лица.
        /// </summary>
        public long PUPId { get; set; }
        public PU6Type PU6Type { get; set; }
        public int PayerId { get; set; }
        public string EnsuranceNum { get; set; }
        public string LName { get; set; }
        public string FName { get; set; }
        public string MName { get; set; }
        /// <summary>
        /// Year and Quarter set the report period in RuleUtils. For example, Year 2021 and Quarter
        /// 2 give 01.01.2021 to 30.06.2021. If either value is not above zero, both dates are
        /// DateTime.MinValue.
        /// </summary>
        public int Year { get; set; }
        public int Quarter { get; set; }
        public decimal Tariff { get; set; }
        public decimal PaymentSum { get; set; }
        public decimal ContributionSum { get; set; }
        /// <summary>
        /// Итого уплачено.
        /// </summary>
        public decimal Contribution { get; set; }
        /// <summary>
        /// These are stored counts, separate from the lists. Nothing here keeps them equal to
        /// ActivityPeriods.Count or Contributions.Count.
        /// </summary>
        public int ActivityPeriodCount { get; set; }
        public int ContributionCount { get; set; }
        public DateTime FillDate { get; set; }
        public string Phone { get; set; }
        public string ActivityTypeCode { get; set; }
        public int VELLABEXProfessionId { get; set; }
        public int ProfessionId { get; set; }
        public int ProfessionDetailId { get; set; }
        public int ProfessionDetailCode { get; set; }
        public int ComplexDoctorCode { get; set; }
        public string SpecialMark1 { get; set; }
        public string SpecialMark2 { get; set; }
        public int ProfessionCode { get; set; }
        public int ProfessionSubCode { get; set; }
        /// <summary>
        /// true - профессия из ОКРБ (ProfessionId), false - из перечня (VELLABEXProfessionId).
        /// </summary>
        public bool IsOKRB { get; set; }
        /// <summary>
        /// Отметка "по заключению" на печатной форме.
        /// </summary>
        public bool ByConclusion { get; set; }

        public List<ActivityPeriodDTO> ActivityPeriods { get; set; }
        public List<ContributionDTO> Contributions { get; set; }
        public PersonDTO Person { get; set; }
        /// <summary>
        /// This is the loaded profession object. ProfessionDetailRule reads its detail and skips
        /// its check when this is null.
        /// </summary>
        public ProfessionDTO ProfessionDTO { get; set; }
        public VELLABEXPayerDTO Payer { get; set; }

        /// <summary>
        /// Приводит тип формы к типам, которые знает сервер (1-4): форма с задолженностью получает
        /// свой основной тип.
        /// </summary>
        public void ChangePU6TypeAccordingServer()
        {
            // Cancel and the base types are left unchanged. After the change the debtor type is
            // lost: RuleUtils.IsRejectionType turns from true to false and IsQuarterType from
            // false to true, so rules that use them treat the form differently.
            switch (PU6Type)
            {
                case PU6Type.InitialDebitor:
                    PU6Type = PU6Type.Initial;
                    break;
                case PU6Type.AppointmentDebitor:
                    PU6Type = PU6Type.Appointment;
                    break;
                case PU6Type.CorrectDebitor:
                    PU6Type = PU6Type.Correct;
                    break;
            }
        }
    }
}
