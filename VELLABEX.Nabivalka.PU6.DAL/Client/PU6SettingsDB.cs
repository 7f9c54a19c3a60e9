/*
 * Reads and writes the settings kept in tblPU6Param through SQLite commands on the connection from
 * GetConnection. Save binds the DTO's fields as parameters of one UPDATE, writing DBNull wherever
 * a field is flagged by IsNullValue or the type is Undefined. The three readers share one SELECT
 * and use only the first row returned. They return null when the table has no rows or when any
 * exception is thrown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
	public class PU6SettingsDB : BaseDB
	{
		/// <summary>
		/// There is no WHERE clause, so every row of tblPU6Param is overwritten; on an empty table
		/// nothing changes and Save still returns true.
		/// </summary>
		private const string UpdateSettings =
			@"update tblPU6Param set ChiefFIO = @ChiefFIO,     Phone = @Phone,     DefaultYear = @DefaultYear,     DefaultQuarter = @DefaultQuarter,     DefaultPU6Type = @DefaultPU6Type ";

		/// <summary>
		/// Returns true once the UPDATE has run, and false after logging if building or running the
		/// command throws.
		/// </summary>
		public bool Save(PU6ParamsDTO pu6ParamsDTO)
		{
			try
			{
				using (var command = new SQLiteCommand(UpdateSettings, GetConnection()))
				{
					command.Parameters.Add(CreateInputParameter("@ChiefFIO", DbType.String,
						!pu6ParamsDTO.ChiefFIO.IsNullValue() ? (object)pu6ParamsDTO.ChiefFIO : DBNull.Value));
					command.Parameters.Add(CreateInputParameter("@Phone", DbType.String,
						!pu6ParamsDTO.Phone.IsNullValue() ? (object)pu6ParamsDTO.Phone : DBNull.Value));
					command.Parameters.Add(CreateInputParameter("@DefaultYear", DbType.Int32,
						pu6ParamsDTO.DefaultYear.IsNullValue() ? DBNull.Value : (object)pu6ParamsDTO.DefaultYear));
					command.Parameters.Add(CreateInputParameter("@DefaultQuarter", DbType.Int32,
											pu6ParamsDTO.DefaultQuarter.IsNullValue() ? DBNull.Value : (object)pu6ParamsDTO.DefaultQuarter));
					// Undefined is stored as NULL, which GetSettings turns back into Undefined, so
					// the value survives a save and reload.
					if (pu6ParamsDTO.DefaultPU6Type != PU6Type.Undefined)
					{
						command.Parameters.Add(CreateInputParameter("@DefaultPU6Type", DbType.String, PU6TypeConverter.ToClientStr(pu6ParamsDTO.DefaultPU6Type)));
					}
					else
					{
						command.Parameters.Add(CreateInputParameter("@DefaultPU6Type", DbType.String, DBNull.Value));
					}
					command.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				// The DTO is put into the message through its ToString.
				Log.Error(string.Format("Ошибка при сохранении параметров! ({0})", pu6ParamsDTO), ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Column order is part of the contract: the readers below take ChiefFIO at ordinal 0,
		/// Phone at 1, DefaultYear at 2, DefaultQuarter at 3 and DefaultPU6Type at 4.
		/// </summary>
		private const string SelectCommand =
            @"select ChiefFIO, Phone, DefaultYear, DefaultQuarter, DefaultPU6Type from tblPU6Param ";

		public string GetChiefFIO()
		{
			try
			{
				using (var command = new SQLiteCommand(SelectCommand, GetConnection()))
				using (var reader = command.ExecuteReader())
				{
					// The loop body returns on the first row, so any later rows are never read.
					while (reader.Read())
					{
						return reader.IsDBNull(0) ? null : reader.GetString(0);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
			return null;
		}

		public string GetPhone()
		{
			try
			{
				using (var command = new SQLiteCommand(SelectCommand, GetConnection()))
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						return reader.IsDBNull(1) ? null : reader.GetString(1);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
			return null;
		}

        public PU6ParamsDTO GetSettings()
        {
            var result = new PU6ParamsDTO();

            try
            {
                using (var command = new SQLiteCommand(SelectCommand, GetConnection()))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.ChiefFIO = reader.IsDBNull(0) ? null : reader.GetString(0);
                        result.Phone = reader.IsDBNull(1) ? null : reader.GetString(1);
                        // When the column is NULL, the field gets the null marker that
                        // GetNullValue yields for its type, which matches what Save tests with
                        // IsNullValue.
                        result.DefaultYear = reader.IsDBNull(2) ? result.DefaultYear.GetNullValue() : reader.GetInt32(2);
                        result.DefaultQuarter = reader.IsDBNull(3) ? result.DefaultQuarter.GetNullValue() : reader.GetInt32(3);
                        result.DefaultPU6Type = reader.IsDBNull(4) ? PU6Type.Undefined : PU6TypeConverter.ToPU6Type(reader.GetString(4));
                        return result;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            // An empty table gives null here, not a DTO with default values, so callers must
            // handle null.
            return null;
        }
	}
}
