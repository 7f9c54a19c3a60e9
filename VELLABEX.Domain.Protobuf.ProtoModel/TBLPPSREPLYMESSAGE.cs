using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	/// <summary>
	/// No key of its own. Rows are identified only by VELLABEXReplyId and VELLABEXRowId, both of which may be
	/// null.
	/// </summary>
	[ProtoContract]
	public class TBLPPSREPLYMESSAGE
	{
		[ProtoMember(1)]
		public int? VELLABEXReplyId { get; set; }

		[ProtoMember(2)]
		public int? VELLABEXRowId { get; set; }

		[ProtoMember(3)]
		public string Message { get; set; }
	}
}
