/*
 * A protobuf-net contract for a monthly row keyed by PU6CId, with payment and contribution sums
 * and a tariff. It uses the same field numbers as tblContribution, but with int? PayerId and
 * float? Tariff.
 */
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPU6CONTRIBUTION
	{
		[ProtoMember(1)]
		public long PU6CId { get; set; }

		[ProtoMember(2)]
		public long? PU6Id { get; set; }

		[ProtoMember(3)]
		public long? PUPID { get; set; }

		[ProtoMember(4)]
		public int? PayerId { get; set; }

		[ProtoMember(5)]
		public short? Year { get; set; }

		[ProtoMember(6)]
		public short? Month { get; set; }

		[ProtoMember(7)]
		public decimal? PaymentSum { get; set; }

		[ProtoMember(8)]
		public decimal? ContributionSum { get; set; }

		[ProtoMember(9)]
		public float? Tariff { get; set; }
	}
}
