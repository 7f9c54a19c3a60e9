/*
 * A protobuf-net contract for one row keyed by Id, with a Year, a byte Quarter (0 to 255, with no
 * narrower range enforced), a nullable PayedYear, three nullable monthly amounts and an EditDate.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLASURPAID
	{
		[ProtoMember(1)]
		public long Id { get; set; }

		[ProtoMember(2)]
		public int Year { get; set; }

		[ProtoMember(3)]
		public byte Quarter { get; set; }

		[ProtoMember(4)]
		public decimal? PayedYear { get; set; }

		[ProtoMember(5)]
		public decimal? Month1 { get; set; }

		[ProtoMember(6)]
		public decimal? Month2 { get; set; }

		[ProtoMember(7)]
		public decimal? Month3 { get; set; }

		[ProtoMember(8)]
		public DateTime? EditDate { get; set; }
	}
}
