/*
 * A protobuf-net contract for one record keyed by PU6Id. It is tied to a pack, a payer, and a
 * person by EnsuranceNum and name parts. It also holds year and quarter, tariff, sums, counts,
 * dates, profession codes, marks and a cancel flag.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class tblPU6
	{
		[ProtoMember(1)]
		public long PU6Id { get; set; }

		/// <summary>
		/// Same name and long type as the TBLPU6PACK key.
		/// </summary>
		[ProtoMember(2)]
		public long? PU6PackId { get; set; }

		/// <summary>
		/// Spelled Pupid here but PUPID in the contribution classes. protobuf-net matches by field
		/// number, so the spelling does not affect stored data.
		/// </summary>
		[ProtoMember(3)]
		public long? Pupid { get; set; }

		[ProtoMember(4)]
		public string PU6Type { get; set; }

		/// <summary>
		/// PayerId is int? here, as in the other classes except tblContribution, which stores it as
		/// long?.
		/// </summary>
		[ProtoMember(5)]
		public int? PayerId { get; set; }

		[ProtoMember(6)]
		public string EnsuranceNum { get; set; }

		[ProtoMember(7)]
		public string LName { get; set; }

		[ProtoMember(8)]
		public string FName { get; set; }

		[ProtoMember(9)]
		public string MName { get; set; }

		[ProtoMember(10)]
		public short? Year { get; set; }

		/// <summary>
		/// Quarter is short? here and in TBLPU6PACK but a byte in TBLASURPAID.
		/// </summary>
		[ProtoMember(11)]
		public short? Quarter { get; set; }

		[ProtoMember(12)]
		public decimal? Tariff { get; set; }

		[ProtoMember(13)]
		public decimal? PaymentSum { get; set; }

		[ProtoMember(14)]
		public decimal? ContributionSum { get; set; }

		[ProtoMember(15)]
		public decimal? Contribution { get; set; }

		[ProtoMember(16)]
		public short? ActivityPeriodCount { get; set; }

		[ProtoMember(17)]
		public short? ContributionCount { get; set; }

		[ProtoMember(18)]
		public DateTime? FillDate { get; set; }

		[ProtoMember(19)]
		public string Phone { get; set; }

		[ProtoMember(20)]
		public string ActivityTypeCode { get; set; }

		[ProtoMember(21)]
		public int? VELLABEXProfessionId { get; set; }

		[ProtoMember(22)]
		public int? ProfessionId { get; set; }

		[ProtoMember(23)]
		public int? ProfessionDetailId { get; set; }

		[ProtoMember(24)]
		public int? ComplexDoctorCode { get; set; }

		[ProtoMember(25)]
		public DateTime? ImpDate { get; set; }

		[ProtoMember(26)]
		public short? IsCancel { get; set; }

		[ProtoMember(27)]
		public DateTime? DOP { get; set; }

		[ProtoMember(28)]
		public string SpecialMark1 { get; set; }

		[ProtoMember(29)]
		public string SpecialMark2 { get; set; }

		[ProtoMember(30)]
		public int? ProfessionCode { get; set; }

		[ProtoMember(31)]
		public int? ProfessionSubCode { get; set; }

		[ProtoMember(32)]
		public short? IsOKRB { get; set; }
	}
}
