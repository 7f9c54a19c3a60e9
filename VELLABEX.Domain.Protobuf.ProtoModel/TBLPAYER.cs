/*
 * A protobuf-net contract for one payer keyed by PayerId. It holds UNP, short and full names,
 * several nullable dates and short? codes, HQName and HQUNP, an address, source and destination
 * payer ids and a status id.
 */
using System;
using ProtoBuf;

namespace VELLABEX.Domain.Protobuf.ProtoModel
{
	/// <summary>
	/// ProtobufHelper.ReadDataFromFile matches this class by the exact name "TBLPAYER" and demands
	/// a single row, so renaming the class silently drops that check.
	/// </summary>
	[ProtoContract]
	public class TBLPAYER
	{
		[ProtoMember(1)]
		public int PayerId { get; set; }

		[ProtoMember(2)]
		public string UNP { get; set; }

		[ProtoMember(3)]
		public string cShortName { get; set; }

		[ProtoMember(4)]
		public DateTime? FSZNRegDate { get; set; }

		[ProtoMember(5)]
		public DateTime? cRegDate { get; set; }

		[ProtoMember(6)]
		public short? DoNotCheckRegAndLiqDates { get; set; }

		[ProtoMember(7)]
		public DateTime? LiqSolutionDate { get; set; }

		[ProtoMember(8)]
		public short? cPayerStateCode { get; set; }

		[ProtoMember(9)]
		public string HQName { get; set; }

		[ProtoMember(10)]
		public string HQUNP { get; set; }

		[ProtoMember(11)]
		public short? DDCode { get; set; }

		[ProtoMember(12)]
		public DateTime? LADate { get; set; }

		[ProtoMember(13)]
		public DateTime? NBeginDate { get; set; }

		[ProtoMember(14)]
		public string cFullName { get; set; }

		[ProtoMember(15)]
		public short? IsVELLABEX { get; set; }

		[ProtoMember(16)]
		public DateTime? VELLABEXDate { get; set; }

		[ProtoMember(17)]
		public string Address { get; set; }

		[ProtoMember(18)]
		public int? SourcePayerId { get; set; }

		[ProtoMember(19)]
		public int? DestPayerId { get; set; }

		[ProtoMember(20)]
		public int? VELLABEXOrgStatusId { get; set; }
	}
}
