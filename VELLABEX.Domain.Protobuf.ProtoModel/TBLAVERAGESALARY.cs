/*
 * A protobuf-net contract pairing a non-nullable Year and Month with a nullable decimal Value.
 */
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLAVERAGESALARY
	{
		[ProtoMember(1)]
		public int Year { get; set; }

		[ProtoMember(2)]
		public int Month { get; set; }

		[ProtoMember(3)]
		public decimal? Value { get; set; }
	}
}
