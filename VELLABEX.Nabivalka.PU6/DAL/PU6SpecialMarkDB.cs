/*
 * Lists the distinct special mark pairs in report rows that match one profession. Each public
 * method builds a command from the shared select text, optionally appending the period condition
 * from PU6ProfessionDB. It then fills the profession parameters through AddProfessionParameters
 * and passes the command to GetSpecialMarks. GetSpecialMarks reads each pair and resolves both
 * codes through SpecialMarkDB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.DAL
{
	/// <summary>
	/// Особые отметки для отчета ПУ-6: пары отметок строк принятых ППС-отчетов по выбранной профессии
	/// </summary>
	public class PU6SpecialMarkDB : BaseDB, IPU6SpecialMarkDB
	{
		#region Constants

		private const string _selectSpecialMarkCommandText =
				@"select distinct p.specialMark, p.specialMark2
                                from tblVELLABEXReportRow p
                                inner join tblVELLABEXReport r on r.vellabexReportID = p.vellabexReportID
								inner join tblppsreply reply on reply.ppsreportid = r.ppsreportid and reply.ppsstatus = 5
								where (ifnull(p.okrbCode, -1) = ifnull(@OkrbCode, -1)) and (ifnull(p.vellabexProfessionId, -1) = ifnull(@VellabexProfessionId, -1)) and
(ifnull(p.professionId, -1) = ifnull(@ProfessionId, -1)) and (ifnull(p.subCode, -1) = ifnull(@SubCode, -1)) and
(ifnull(p.professionDetailId, -1) = ifnull(@ProfessionDetailId, -1)) and (ifnull(p.complexDoctorCode, -1) = ifnull(@ComplexDoctorCode, -1)) ";

		/// <summary>
		/// Sorting by both codes returns the pairs in a stable order.
		/// </summary>
		private const string _orderBy = " order by p.specialMark, p.specialMark2 ";

		#endregion

		/// <summary>
		/// Возвращает особые отметки профессии, действующие в периоде создаваемого ПУ-6
		/// </summary>
		/// <param name="startDate">Дата начала периода создаваемого ПУ-6</param>
		/// <param name="endDate">Дата окончания периода создаваемого ПУ-6</param>
		/// <param name="pu6ProfessionModel">Модель профессии для ПУ-6</param>
		public List<PU6SpecialMarkModel> GetActualSpecialMark(DateTime startDate, DateTime endDate, PU6ProfessionModel pu6ProfessionModel)
		{
			// The appended condition uses the aliases p and r from this select, plus @StartDate
			// and @EndDate, which are added next.
			using (SQLiteCommand cmd = new SQLiteCommand(_selectSpecialMarkCommandText + PU6ProfessionDB.ActualPeriodCondition + _orderBy, GetConnection()))
			{
				cmd.Parameters.Add(CreateInputParameter("@StartDate", DbType.DateTime, startDate));
				cmd.Parameters.Add(CreateInputParameter("@EndDate", DbType.DateTime, endDate));
				AddProfessionParameters(cmd, pu6ProfessionModel);
				return GetSpecialMarks(cmd);
			}
		}

		/// <summary>
		/// Возвращает все особые отметки профессии в принятых отчетах, без учета дат и удаленных строк
		/// </summary>
		public List<PU6SpecialMarkModel> GetActualSpecialMarkForRejectionForm(PU6ProfessionModel pu6ProfessionModel)
		{
			// With no period condition, no date parameters are added, and rows of type DELETE are
			// included.
			using (SQLiteCommand cmd = new SQLiteCommand(_selectSpecialMarkCommandText + _orderBy, GetConnection()))
			{
				AddProfessionParameters(cmd, pu6ProfessionModel);
				return GetSpecialMarks(cmd);
			}
		}

		/// <summary>
		/// Профессия подбирается по тем же полям строки отчета, что и при выборе кодов видов деятельности
		/// </summary>
		private static void AddProfessionParameters(SQLiteCommand cmd, PU6ProfessionModel pu6ProfessionModel)
		{
			ProfessionDTO profession = pu6ProfessionModel.Profession;
			ProfessionDetailDTO detail = profession.ProfessionDetail;

			// Int_NullValue markers in the DTO become DBNull, so the ifnull comparison treats them
			// as missing.
			cmd.Parameters.Add(CreateInputParameter("@OkrbCode", DbType.Int32, !BaseDTO.IsNullValue(profession.OKRBCode) ? profession.OKRBCode : (object)DBNull.Value));
			object professionId = !BaseDTO.IsNullValue(profession.ProfessionID) ? profession.ProfessionID : (object)DBNull.Value;
			// The single profession id goes into exactly one of the two id parameters, chosen by
			// IsOKRBProfession, and the other is set to null. This matches PU6ProfessionDB, which
			// takes professionId when it is set and vellabexProfessionId otherwise.
			cmd.Parameters.Add(CreateInputParameter("@ProfessionId", DbType.Int32, profession.IsOKRBProfession ? professionId : DBNull.Value));
			cmd.Parameters.Add(CreateInputParameter("@VellabexProfessionId", DbType.Int32, profession.IsOKRBProfession ? DBNull.Value : professionId));
			cmd.Parameters.Add(CreateInputParameter("@SubCode", DbType.Int32, !BaseDTO.IsNullValue(profession.Subcode) ? profession.Subcode : (object)DBNull.Value));
			// A null ProfessionDetail and a null-marked detail id both give DBNull.
			cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32, detail != null && !BaseDTO.IsNullValue(detail.ProfessionDetailID) ? detail.ProfessionDetailID : (object)DBNull.Value));
			cmd.Parameters.Add(CreateInputParameter("@ComplexDoctorCode", DbType.Int32, !BaseDTO.IsNullValue(profession.ComplexDoctorCode) ? profession.ComplexDoctorCode : (object)DBNull.Value));
		}

		private static List<PU6SpecialMarkModel> GetSpecialMarks(SQLiteCommand cmd)
		{
			// One SpecialMarkDB instance is reused to look up every code.
			var specialMarkDB = new SpecialMarkDB();
			var result = new List<PU6SpecialMarkModel>();
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					// Either column may be null, and that side of the pair then becomes a null
					// mark.
					result.Add(new PU6SpecialMarkModel
						{
							SpecialMark1 = GetSpecialMark(specialMarkDB, reader.IsDBNull(0) ? null : reader.GetString(0)),
							SpecialMark2 = GetSpecialMark(specialMarkDB, reader.IsDBNull(1) ? null : reader.GetString(1))
						});
				}
			}
			return result;
		}

		/// <summary>
		/// Отметка из справочника; код, которого в справочнике нет, остается только кодом
		/// </summary>
		private static SpecialMarkDTO GetSpecialMark(SpecialMarkDB specialMarkDB, string code)
		{
			// Null and empty codes both give no mark.
			if (string.IsNullOrEmpty(code))
				return null;
			// A code missing from the directory still yields a DTO that holds only that code, so
			// the value is kept.
			return specialMarkDB.GetSpecialMark(code) ?? new SpecialMarkDTO { SpecialMarkCode = code };
		}
	}
}
