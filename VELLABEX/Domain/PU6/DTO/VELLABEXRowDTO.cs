/*
 * Holds one workplace-list row as stored in the report row table: profession, work character,
 * tariff, workplace count, dates and links to other rows. The constructor sets most numeric and
 * date fields to the BaseDTO null value. ReportRowId, OrderNum, ReportId and ProfessionId are not
 * set, so they start at 0. The two computed properties combine the row's own dates with the list
 * start date and the cancel date to give the span in which the row is in effect.
 */
using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Строка перечня рабочих мест с особыми условиями труда (tblVELLABEXReportRow).
    /// </summary>
    public class VELLABEXRowDTO
    {
        public VELLABEXRowDTO()
        {
            ProfessionCode = BaseDTO.Int_NullValue;
            Tariff = BaseDTO.Decimal_NullValue;
            ReasonId = BaseDTO.Int_NullValue;
            ProfessionSubCode = BaseDTO.Int_NullValue;
            ProfessionDetailId = BaseDTO.Int_NullValue;
            ProfessionDetailCode = BaseDTO.Int_NullValue;
            WorkplacesAmount = BaseDTO.Int_NullValue;
            BeginDate = BaseDTO.DateTime_NullValue;
            EndDate = BaseDTO.DateTime_NullValue;
            CancelDate = BaseDTO.DateTime_NullValue;
            ParentRowID = BaseDTO.Int_NullValue;
            ReportStartDate = BaseDTO.DateTime_NullValue;
            DeletedByRow = BaseDTO.Int_NullValue;
            StartDate = BaseDTO.DateTime_NullValue;
            ComplexDoctorCode = BaseDTO.Int_NullValue;
            DeletedByReportNum = BaseDTO.Int_NullValue;
            PayerSubdivisionId = BaseDTO.Int_NullValue;
            CertificationOrderDate = BaseDTO.DateTime_NullValue;
        }

        public int ReportRowId { get; set; }
        /// <summary>
        /// Номер по порядку.
        /// </summary>
        public int OrderNum { get; set; }
        /// <summary>
        /// Основание для включения в перечень.
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Код профессии по ОКРБ.
        /// </summary>
        public int ProfessionCode { get; set; }
        public string DepartmentName { get; set; }
        public string SpecialMark { get; set; }
        public string ActivityTypeCode { get; set; }
        public decimal Tariff { get; set; }
        public string VELLABEXProfessionName { get; set; }
        public int ReasonId { get; set; }
        public string DepartmentCode { get; set; }
        public int ProfessionSubCode { get; set; }
        public int ReportId { get; set; }
        public int ProfessionId { get; set; }
        public int ProfessionDetailId { get; set; }
        public int ProfessionDetailCode { get; set; }
        public string SpecialMark2 { get; set; }
        /// <summary>
        /// Число рабочих мест.
        /// </summary>
        public int WorkplacesAmount { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// RowType is not set in the constructor, so a new row has the enum's first member, Header.
        /// </summary>
        public RowTypeEnum RowType { get; set; }
        public DateTime CancelDate { get; set; }
        public int ParentRowID { get; set; }
        /// <summary>
        /// Дата начала действия перечня.
        /// </summary>
        public DateTime ReportStartDate { get; set; }
        public int DeletedByRow { get; set; }
        public bool IsUnloaded { get; set; }
        public DateTime StartDate { get; set; }
        public int ComplexDoctorCode { get; set; }
        public bool IsProfessionByUse { get; set; }
        public int DeletedByReportNum { get; set; }
        public int PayerSubdivisionId { get; set; }
        public bool IsOKRBProfession { get; set; }
        public DateTime CertificationOrderDate { get; set; }
        public string CertificationOrderNum { get; set; }

        /// <summary>
        /// Фактическое начало действия строки: более поздняя из дат начала строки и начала перечня.
        /// </summary>
        public DateTime ActualDateFrom
        {
            // Compares the full DateTime values, including time of day. A tie returns BeginDate.
            // Example: BeginDate 01.03 and ReportStartDate 15.01 give 01.03; BeginDate 01.01 and
            // ReportStartDate 15.01 give 15.01.
            get { return ReportStartDate > BeginDate ? ReportStartDate : BeginDate; }
        }

        /// <summary>
        /// Фактическое окончание действия строки: день перед датой отмены, а без отмены - дата окончания.
        /// </summary>
        public DateTime ActualDateTo
        {
            get
            {
                // A cancel date counts as absent when it holds either the BaseDTO null value or
                // DateTime.MinValue. Example: CancelDate 10.05 gives 09.05. Without a cancel date,
                // EndDate is returned as is, even when it still holds its null value.
                return !BaseDTO.IsNullValue(CancelDate) && CancelDate != DateTime.MinValue
                    ? CancelDate.AddDays(-1)
                    : EndDate;
            }
        }
    }
}
