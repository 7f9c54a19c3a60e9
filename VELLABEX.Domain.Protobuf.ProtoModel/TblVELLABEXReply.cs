/*
 * A protobuf-net contract for a reply keyed by VELLABEXReplyId, with a short? status, a PayerId
 * and a FormDate.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	/// <summary>
	/// Replies link to reports through VELLABEXReportId.
	/// </summary>
	[ProtoContract]
	public class TblVELLABEXReply
	{
		/// <summary>
		/// TBLPPSREPLYMESSAGE rows refer here through a nullable id of the same name.
		/// </summary>
		[ProtoMember(1)]
		public int VELLABEXReplyId { get; set; }

		[ProtoMember(2)]
		public int? VELLABEXReportId { get; set; }

		[ProtoMember(3)]
		public short? VELLABEXStatus { get; set; }

		[ProtoMember(4)]
		public int? PayerId { get; set; }

		[ProtoMember(5)]
		public DateTime? FormDate { get; set; }
	}
}
