/*
 * A protobuf-net contract for a pack header keyed by PU6PackId. It holds a pack number, payer id,
 * UNN and name, type, year and quarter, summed amounts, a PU6Count, flags, a portal query id,
 * import and creation times, and paid amounts.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPU6PACK
	{
		[ProtoMember(1)]
		public long PU6PackId { get; set; }

		[ProtoMember(2)]
		public int? PackNum { get; set; }

		[ProtoMember(3)]
		public int? PayerId { get; set; }

		[ProtoMember(4)]
		public string UNN { get; set; }

		[ProtoMember(5)]
		public string PayerName { get; set; }

		[ProtoMember(6)]
		public string PU6Type { get; set; }

		[ProtoMember(7)]
		public short? Year { get; set; }

		[ProtoMember(8)]
		public short? Quarter { get; set; }

		[ProtoMember(9)]
		public decimal? PaymentSum { get; set; }

		[ProtoMember(10)]
		public decimal? ContributionSum { get; set; }

		[ProtoMember(11)]
		public decimal? Contribution { get; set; }

		/// <summary>
		/// Stored as given; nothing here derives it from the tblPU6 rows that carry this PU6PackId.
		/// </summary>
		[ProtoMember(12)]
		public int? PU6Count { get; set; }

		/// <summary>
		/// A short? flag, like IsCancel on tblPU6 and TBLPU6ACTIVITYPERIOD, with no range enforced.
		/// </summary>
		[ProtoMember(13)]
		public short? IsECP { get; set; }

		[ProtoMember(14)]
		public int? PortalQueryId { get; set; }

		[ProtoMember(15)]
		public DateTime? ImpDate { get; set; }

		[ProtoMember(16)]
		public DateTime? CreationTime { get; set; }

		/// <summary>
		/// PayedYear and ASURPaidMonth1 to 3 match the TBLASURPAID fields PayedYear and Month1 to 3,
		/// but use field numbers 17 to 20 here.
		/// </summary>
		[ProtoMember(17)]
		public decimal? PayedYear { get; set; }

		[ProtoMember(18)]
		public decimal? ASURPaidMonth1 { get; set; }

		[ProtoMember(19)]
		public decimal? ASURPaidMonth2 { get; set; }

		[ProtoMember(20)]
		public decimal? ASURPaidMonth3 { get; set; }
	}
}
