/*
 * A protobuf-net contract for a person keyed by PersonId, holding EnsuranceNum, LName, FName and
 * MName, which tblPU6 also carries.
 */
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPU6PERSON
	{
		[ProtoMember(1)]
		public long PersonId { get; set; }

		[ProtoMember(2)]
		public string EnsuranceNum { get; set; }

		[ProtoMember(3)]
		public string LName { get; set; }

		[ProtoMember(4)]
		public string FName { get; set; }

		[ProtoMember(5)]
		public string MName { get; set; }
	}
}
