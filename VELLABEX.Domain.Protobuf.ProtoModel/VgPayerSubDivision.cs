/*
 * A protobuf-net contract for a payer subdivision keyed by PAYERSUBDIVISIONID. It holds payer id
 * and name, several names, an address, registration and liquidation dates, reasons and reason
 * types, state, code, the ORGDEPARTMENTKINDID, ORGTYPEID and ORGSUBKINDID ids, an expiry date, an
 * edit flag, a status id and a number. The mixed-case member names do not matter to the format,
 * which matches by field number.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	[ProtoContract]
	public class VgPayerSubDivision
	{
		/// <summary>
		/// Non-nullable; TBLPPSREPORTROW.PayerSubDivisionId holds a nullable int of the same kind.
		/// </summary>
		[ProtoMember(1)]
		public int PAYERSUBDIVISIONID { get; set; }

		[ProtoMember(2)]
		public int? PayerId { get; set; }

		[ProtoMember(3)]
		public string PayerName { get; set; }

		[ProtoMember(4)]
		public string PAYERSUBDIVISIONDICTNAME { get; set; }

		[ProtoMember(5)]
		public string PAYERSUBDIVISIONNAME { get; set; }

		[ProtoMember(6)]
		public string SHORTPAYERSUBDIVISIONNAME { get; set; }

		[ProtoMember(7)]
		public string Address { get; set; }

		[ProtoMember(8)]
		public DateTime? RegDate { get; set; }

		[ProtoMember(9)]
		public DateTime? REGDOCDATE { get; set; }

		[ProtoMember(10)]
		public string RegReason { get; set; }

		/// <summary>
		/// Each reason is kept as both a type id and a type name, here and for liquidation at
		/// fields 17 and 18. Nothing here keeps each pair consistent.
		/// </summary>
		[ProtoMember(11)]
		public short? REGREASONTYPEID { get; set; }

		[ProtoMember(12)]
		public string REGREASONTYPENAME { get; set; }

		[ProtoMember(13)]
		public string REGREASONNUM { get; set; }

		[ProtoMember(14)]
		public DateTime? LIQUIDATIONDATE { get; set; }

		[ProtoMember(15)]
		public DateTime? LIQUIDATIONDOCDATE { get; set; }

		[ProtoMember(16)]
		public string LIQUIDATIONREASON { get; set; }

		[ProtoMember(17)]
		public short? LIQUIDATIONREASONTYPEID { get; set; }

		[ProtoMember(18)]
		public string LIQUIDATIONREASONTYPENAME { get; set; }

		[ProtoMember(19)]
		public string LIQUIDATIONREASONNUM { get; set; }

		[ProtoMember(20)]
		public string SUBDIVISIONSTATENAME { get; set; }

		[ProtoMember(21)]
		public string SUBDIVISIONCODE { get; set; }

		[ProtoMember(22)]
		public short? ORGDEPARTMENTKINDID { get; set; }

		[ProtoMember(23)]
		public int? PAYERSUBDIVISIONDICTID { get; set; }

		[ProtoMember(24)]
		public DateTime? RECEXPIREDATE { get; set; }

		[ProtoMember(25)]
		public short? ORGTYPEID { get; set; }

		[ProtoMember(26)]
		public short? ORGSUBKINDID { get; set; }

		[ProtoMember(27)]
		public int? IsEdit { get; set; }

		/// <summary>
		/// This is int?, matching TBLPAYER.VELLABEXOrgStatusId rather than the short? in the status
		/// history.
		/// </summary>
		[ProtoMember(28)]
		public int? PPSORGSTATUSID { get; set; }

		[ProtoMember(29)]
		public int? SUBDIVISIONNUM { get; set; }
	}
}
