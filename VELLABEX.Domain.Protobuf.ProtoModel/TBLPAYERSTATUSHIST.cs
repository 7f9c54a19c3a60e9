/*
 * A protobuf-net contract for a row keyed by Id that ties a PayerId to a short? status id over a
 * nullable BeginDate and EndDate.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TblPayerStatusHist
	{
		[ProtoMember(1)]
		public long Id { get; set; }

		[ProtoMember(2)]
		public int? PayerId { get; set; }

		[ProtoMember(3)]
		public short? VELLABEXOrgStatusId { get; set; }

		[ProtoMember(4)]
		public DateTime? BeginDate { get; set; }

		[ProtoMember(5)]
		public DateTime? EndDate { get; set; }
	}
}
