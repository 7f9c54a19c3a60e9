/*
 * Moves protobuf-net data between objects and binary files. ReadDataFromFile loads a List<T> from
 * temp\<type name>.bin under the working directory. Data written by SerializeFile comes back only
 * if it is a List<T> saved at that path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using VELLABEX.Domain.Protobuf.ProtoModel;

namespace VELLABEX.Domain.Protobuf
{
	public static class ProtobufHelper
	{
		public static List<T> ReadDataFromFile<T>(bool isHistTable = false)
		{
			// Uses the bare, case-sensitive class name. For example, tblContribution reads
			// temp\tblContribution.bin, or temp\tblContribution_Hist.bin when isHistTable is set.
			string typeName = typeof(T).Name;

			if (isHistTable)
				typeName += "_Hist";

			List<T> list;

			using (var stream = File.OpenRead(String.Format(@"temp\{0}.bin", typeName)))
			{
				list = Serializer.Deserialize<List<T>>(stream);
			}

			// Only the non-history TBLPAYER file is checked, since "_Hist" changes typeName. A
			// list of zero rows or of several rows throws.
			if (typeName == "TBLPAYER" && list.Count != 1)
				throw new Exception("Ошибка данных в tblPayer");

			return list;
		}

		public static void SerializeFile<T>(string filePath, T data)
		{
			using (var stream = File.Create(filePath))
			{
				Serializer.Serialize<T>(stream, data);
			}
		}
	}
}
