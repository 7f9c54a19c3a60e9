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
	/// Профессии для отчета ПУ-6: те, что есть в строках принятых ППС-отчетов
	/// </summary>
	public class PU6ProfessionDB : BaseDB, IPU6ProfessionDB
	{
		#region Constants

		/// <summary>
		/// Профессии строк принятых отчетов. Профессия по ОКРБ задана professionId, иначе vellabexProfessionId.
		/// </summary>
		private const string _selectProfessionCommandText =
				@"select distinct case when p.professionId is not null then 1 else 0 end as isOKRB,
                                ifnull(p.professionId, p.vellabexProfessionId) as professionId,
                                p.professionDetailId, p.complexDoctorCode, p.okrbCode, p.subCode
                                from tblVELLABEXReportRow p
                                inner join tblVELLABEXReport r on r.vellabexReportID = p.vellabexReportID
								inner join tblppsreply reply on reply.ppsreportid = r.ppsreportid and reply.ppsstatus = 5
								where ifnull(p.professionId, p.vellabexProfessionId) is not null ";

		/// <summary>
		/// Строка действует в периоде отчета (так же, как при выборе кодов видов деятельности)
		/// </summary>
		internal const string ActualPeriodCondition =
				@" and (p.rowType <> 'DELETE') and
CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END <= ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) and
(
(CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END >= @StartDate and CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END <= @EndDate ) or
(ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) >= @StartDate and ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) <= @EndDate) or
(CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END < @StartDate and ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) > @EndDate)
) ";

		private const string _orderBy = " order by p.okrbCode, p.subCode ";

		#endregion

		/// <summary>
		/// Возвращает профессии, действующие в периоде создаваемого ПУ-6
		/// </summary>
		/// <param name="startDate">Дата начала периода создаваемого ПУ-6</param>
		/// <param name="endDate">Дата окончания периода создаваемого ПУ-6</param>
		public List<PU6ProfessionModel> GetActualProfession(DateTime startDate, DateTime endDate)
		{
			using (SQLiteCommand cmd = new SQLiteCommand(_selectProfessionCommandText + ActualPeriodCondition + _orderBy, GetConnection()))
			{
				cmd.Parameters.Add(CreateInputParameter("@StartDate", DbType.DateTime, startDate));
				cmd.Parameters.Add(CreateInputParameter("@EndDate", DbType.DateTime, endDate));
				return GetProfessions(cmd);
			}
		}

		/// <summary>
		/// Возвращает все профессии принятых отчетов, без учета дат и удаленных строк (для отменяющих и корректирующих форм)
		/// </summary>
		public List<PU6ProfessionModel> GetActualProfessionForRejectionForm()
		{
			using (SQLiteCommand cmd = new SQLiteCommand(_selectProfessionCommandText + _orderBy, GetConnection()))
			{
				return GetProfessions(cmd);
			}
		}

		private static List<PU6ProfessionModel> GetProfessions(SQLiteCommand cmd)
		{
			// The rows are read to the end first: the profession lookups below use the same
			// connection and may close it.
			var rows = new List<object[]>();
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					var values = new object[reader.FieldCount];
					reader.GetValues(values);
					rows.Add(values);
				}
			}

			var professionDB = new ProfessionDB();
			var professionDetailDB = new ProfessionDetailDB();
			var complexDoctorDB = new ComplexDoctorDB();
			var result = new List<PU6ProfessionModel>();
			foreach (object[] row in rows)
			{
				bool isOKRB = Convert.ToInt32(row[0]) == 1;
				ProfessionDTO profession = professionDB.GetProfession(Convert.ToInt32(row[1]), isOKRB);
				var model = new PU6ProfessionModel { Profession = profession };

				if (row[2] != DBNull.Value)
				{
					profession.ProfessionDetail = professionDetailDB.GetProfessionDetailById(Convert.ToInt32(row[2]));
					profession.ProfessionDetailCode = profession.ProfessionDetail.ProfessionDetailCode;
				}
				else
				{
					profession.ProfessionDetailCode = BaseDTO.Int_NullValue;
				}

				if (row[3] != DBNull.Value)
				{
					profession.ComplexDoctorCode = Convert.ToInt32(row[3]);
					model.ComplexDoctor = complexDoctorDB.GetComplexDoctor(profession.ComplexDoctorCode);
				}
				else
				{
					profession.ComplexDoctorCode = BaseDTO.Int_NullValue;
				}

				result.Add(model);
			}
			return result;
		}
	}
}
