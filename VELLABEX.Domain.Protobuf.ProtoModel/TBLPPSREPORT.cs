/*
 * A protobuf-net contract for a report header keyed by VELLABEXReportId and tied to a payer. It
 * holds form, start, document and unload dates, an IsClosed value, and text for report type, XML
 * version and document number.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class TBLPPSREPORT
	{
		/// <summary>
		/// This id is non-nullable, so an absent field deserializes as 0. Report rows and replies
		/// hold it in their own nullable VELLABEXReportId.
		/// </summary>
		[ProtoMember(1)]
		public int VELLABEXReportId { get; set; }

		[ProtoMember(2)]
		public int? PayerId { get; set; }

		[ProtoMember(3)]
		public DateTime? VELLABEXReportFormDate { get; set; }

		/// <summary>
		/// FileNum, VELLABEXReportNum and VELLABEXPayerReportFileId are separate fields. VELLABEXReportNum is
		/// long? here but int? on report rows.
		/// </summary>
		[ProtoMember(4)]
		public int? FileNum { get; set; }

		[ProtoMember(5)]
		public int? VELLABEXPayerReportFileId { get; set; }

		[ProtoMember(6)]
		public string ReportType { get; set; }

		[ProtoMember(7)]
		public string XmlVersion { get; set; }

		[ProtoMember(8)]
		public string PayerDocNum { get; set; }

		[ProtoMember(9)]
		public DateTime? StartDate { get; set; }

		[ProtoMember(10)]
		public long? VELLABEXReportNum { get; set; }

		[ProtoMember(11)]
		public int? IsClosed { get; set; }

		[ProtoMember(12)]
		public int? PayerDocTypeId { get; set; }

		[ProtoMember(13)]
		public DateTime? PayerDocDate { get; set; }

		[ProtoMember(14)]
		public DateTime? VELLABEXReportUnloadDate { get; set; }
	}
}
