/*
 * A protobuf-net contract for one report row keyed by VELLABEXReportRowId and linked to a header
 * and a payer. It carries reason, profession, subdivision and tariff fields, begin, end and cancel
 * dates, parent and deletion references, and certification order data. Readers match members by
 * the field numbers 1 to 34, so a member may be renamed, but renumbering breaks existing files.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPPSREPORTROW
	{
		[ProtoMember(1)]
		public int VELLABEXReportRowId { get; set; }

		[ProtoMember(2)]
		public int? OrderNum { get; set; }

		[ProtoMember(3)]
		public string Reason { get; set; }

		[ProtoMember(4)]
		public int? OKRBCode { get; set; }

		[ProtoMember(5)]
		public string PayerSubDivision { get; set; }

		[ProtoMember(6)]
		public string SpecialMark { get; set; }

		[ProtoMember(7)]
		public string ActivityTypeCode { get; set; }

		/// <summary>
		/// Tariff is float? here and in TBLPU6CONTRIBUTION but decimal? in tblPU6 and
		/// tblContribution, so copying between them needs an explicit cast.
		/// </summary>
		[ProtoMember(8)]
		public float? Tariff { get; set; }

		[ProtoMember(9)]
		public int? VELLABEXProfessionId { get; set; }

		[ProtoMember(10)]
		public int? ProfessionId { get; set; }

		[ProtoMember(11)]
		public int? ProfessionDetailId { get; set; }

		[ProtoMember(12)]
		public int? VELLABEXReportId { get; set; }

		[ProtoMember(13)]
		public string VELLABEXProfessionName { get; set; }

		/// <summary>
		/// This is int?, while TBLPPSREPORT stores VELLABEXReportNum as long?.
		/// </summary>
		[ProtoMember(14)]
		public int? VELLABEXReportNum { get; set; }

		[ProtoMember(15)]
		public int? VELLABEXReportRowNum { get; set; }

		[ProtoMember(16)]
		public int? PayerId { get; set; }

		[ProtoMember(17)]
		public int? ReasonId { get; set; }

		[ProtoMember(18)]
		public string SubDivisionCode { get; set; }

		[ProtoMember(19)]
		public int? SubCode { get; set; }

		[ProtoMember(20)]
		public string SpecialMark2 { get; set; }

		[ProtoMember(21)]
		public int? WorkPlacesAmount { get; set; }

		[ProtoMember(22)]
		public DateTime? BeginDate { get; set; }

		[ProtoMember(23)]
		public DateTime? EndDate { get; set; }

		[ProtoMember(24)]
		public string RowType { get; set; }

		[ProtoMember(25)]
		public DateTime? CancelDate { get; set; }

		[ProtoMember(26)]
		public int? ParentId { get; set; }

		[ProtoMember(27)]
		public int? DeletedByRow { get; set; }

		/// <summary>
		/// This is a string here, while tblPU6 and TBLPU6ACTIVITYPERIOD hold an int? of the same
		/// name.
		/// </summary>
		[ProtoMember(28)]
		public string ComplexDoctorCode { get; set; }

		[ProtoMember(29)]
		public short? IsProfessionByUse { get; set; }

		[ProtoMember(30)]
		public int? DeletedByReportNum { get; set; }

		/// <summary>
		/// Same int type as the VgPayerSubDivision key PAYERSUBDIVISIONID.
		/// </summary>
		[ProtoMember(31)]
		public int? PayerSubDivisionId { get; set; }

		/// <summary>
		/// This is bool? here, whereas the IsOKRB members are short? in tblPU6 and byte? in
		/// TBLPU6ACTIVITYPERIOD.
		/// </summary>
		[ProtoMember(32)]
		public bool? IsOKRBProfession { get; set; }

		[ProtoMember(33)]
		public DateTime? CertificationOrderDate { get; set; }

		[ProtoMember(34)]
		public string CertificationOrderNum { get; set; }
	}
}
