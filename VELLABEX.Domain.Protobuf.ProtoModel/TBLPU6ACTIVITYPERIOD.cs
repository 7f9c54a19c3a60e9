/*
 * A protobuf-net contract for a row keyed by PU6AId and tied to a tblPU6 record, a Pupid and a
 * payer. It holds a DateFrom to DateTo span with activity type, profession codes, marks, extras
 * and a cancel flag.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPU6ACTIVITYPERIOD
	{
		[ProtoMember(1)]
		public long PU6AId { get; set; }

		[ProtoMember(2)]
		public long? PU6Id { get; set; }

		[ProtoMember(3)]
		public long? Pupid { get; set; }

		[ProtoMember(4)]
		public int? PayerId { get; set; }

		[ProtoMember(5)]
		public DateTime? DateFrom { get; set; }

		[ProtoMember(6)]
		public DateTime? DateTo { get; set; }

		[ProtoMember(7)]
		public string ActivityTypeCode { get; set; }

		/// <summary>
		/// The text code sits beside the numeric ProfessionCode and ProfessionSubCode, and nothing
		/// here keeps them in agreement.
		/// </summary>
		[ProtoMember(8)]
		public string ProfessionCodeText { get; set; }

		[ProtoMember(9)]
		public int? ProfessionCode { get; set; }

		[ProtoMember(10)]
		public int? ProfessionSubCode { get; set; }

		/// <summary>
		/// A short? code here, next to an int? ProfessionDetailId at field 20.
		/// </summary>
		[ProtoMember(11)]
		public short? ProfessionDetailCode { get; set; }

		[ProtoMember(12)]
		public int? ComplexDoctorCode { get; set; }

		[ProtoMember(13)]
		public byte? IsOKRB { get; set; }

		[ProtoMember(14)]
		public string SpecialMark1 { get; set; }

		[ProtoMember(15)]
		public string SpecialMark2 { get; set; }

		[ProtoMember(16)]
		public string Extra1 { get; set; }

		[ProtoMember(17)]
		public string Extra2 { get; set; }

		[ProtoMember(18)]
		public int? VELLABEXProfessionId { get; set; }

		[ProtoMember(19)]
		public int? ProfessionId { get; set; }

		[ProtoMember(20)]
		public int? ProfessionDetailId { get; set; }

		[ProtoMember(21)]
		public short? IsCancel { get; set; }
	}
}
