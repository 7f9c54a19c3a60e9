/*
 * Finds the distinct pairs of activity type code and tariff in tblVELLABEXReportRow that match one
 * PU-6 profession and its special marks. Both list methods take only rows whose report has a
 * tblppsreply entry with ppsstatus 5. They append one condition per special mark to the base SQL,
 * bind the profession fields so that an unset value is sent as NULL, and map each result row with
 * ParseReader. GetActivityTypeCodes also requires the row's active interval to overlap the given
 * period and the row type not to be DELETE, while the rejection-form variant drops both checks.
 * GetActivityTypeCodeByRowId reads the pair of a single row by its id.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Model;
using System;

namespace VELLABEX.Nabivalka.PU6.DAL
{
	/// <summary>
	/// Работает с активностями для отчета ПУ-6
	/// </summary>
	public class PU6ActivityTypeCodeDB : BaseDB, IPU6ActivityTypeCodeDB
	{
		#region Constants

		/// <summary>
		/// Получает запрос для выборки данных об актуальных активностях
		/// </summary>
		private static string _selectActualActivityCommandText =
				@"select distinct p.activityTypeCode, p.tariff
                                from tblVELLABEXReportRow p
                                inner join tblVELLABEXReport r on r.vellabexReportID = p.vellabexReportID
								inner join tblppsreply reply on reply.ppsreportid = r.ppsreportid and reply.ppsstatus = 5
								left join tblprofessiondetail detail on detail.professionDetailId = p.professionDetailId
								left join tblcomplexdoctor complex on complex.complexdoctorcode = p.complexdoctorcode
								where (p.rowType <> 'DELETE') and
(ifnull(p.okrbCode, -1) = ifnull(@OkrbCode, -1)) and (ifnull(p.vellabexProfessionId, -1) = ifnull(@VellabexProfessionId, -1)) and
(ifnull(p.professionId, -1) = ifnull(@ProfessionId, -1)) and (ifnull(p.subCode, -1) = ifnull(@SubCode, -1)) and
(ifnull(p.professionDetailId, -1) = ifnull(@ProfessionDetailId, -1)) and (ifnull(p.complexDoctorCode, -1) = ifnull(@ComplexDoctorCode, -1)) and
CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END <= ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) and
(
(CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END >= @StartDate and CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END <= @EndDate ) or
(ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) >= @StartDate and ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) <= @EndDate) or
(CASE WHEN date(r.startDate) > date(p.beginDate) THEN date(r.startDate) ELSE date(p.beginDate) END < @StartDate and ifnull(date(p.cancelDate, '-1 day'), date(p.endDate)) > @EndDate)
)";

		/// <summary>
		/// Запрос для выборки данных об актуальных активностях для формирования отчета ответа в выгруку с отказами
		/// на момент выгрузки отчета. При этом не учитываются даты начала и окончания периода отчета.
		/// </summary>
		private static string _selectActualActivityForRejectionFormCommandText =
				@"select distinct p.activityTypeCode, p.tariff
                                from tblVELLABEXReportRow p
                                inner join tblVELLABEXReport r on r.vellabexReportID = p.vellabexReportID
								inner join tblppsreply reply on reply.ppsreportid = r.ppsreportid and reply.ppsstatus = 5
								left join tblprofessiondetail detail on detail.professionDetailId = p.professionDetailId
								left join tblcomplexdoctor complex on complex.complexdoctorcode = p.complexdoctorcode
								where (ifnull(p.okrbCode, -1) = ifnull(@OkrbCode, -1)) and (ifnull(p.vellabexProfessionId, -1) = ifnull(@VellabexProfessionId, -1)) and
(ifnull(p.professionId, -1) = ifnull(@ProfessionId, -1)) and (ifnull(p.subCode, -1) = ifnull(@SubCode, -1)) and
(ifnull(p.professionDetailId, -1) = ifnull(@ProfessionDetailId, -1)) and (ifnull(p.complexDoctorCode, -1) = ifnull(@ComplexDoctorCode, -1)) ";

		#endregion

		/// <summary>
		/// Получает запрос для выборки данных об активностях по их идентификаторам строк
		/// </summary>
		private static string selectActivityTypeCodeByRowId =
			@"select distinct p.activityTypeCode, p.tariff
                                from tblVELLABEXReportRow p
								where p.vellabexReportRowId = @vellabexReportRowId";

		/// <summary>
		/// Возвращает список активностей для выбора
		/// </summary>
		/// <param name="startDate">Дата начала периода создаваемого ПУ-6</param>
		/// <param name="endDate">Дата окончания периода создаваемого ПУ-6</param>
		/// <param name="pu6ProfessionModel">Модель профессии для ПУ-6</param>
		/// <param name="pu6SpecialMarkModel">Специальная отметка для ПУ-6</param>
		/// <returns>Список активностей</returns>
		public List<ActivityTypeCode_Tariff> GetActivityTypeCodes(DateTime startDate, DateTime endDate, PU6ProfessionModel pu6ProfessionModel, PU6SpecialMarkModel pu6SpecialMarkModel)
		{
			// Profession must not be null, since its ProfessionDetail is read right away; the
			// detail itself may be null and is handled below.
			ProfessionDTO profession = pu6ProfessionModel.Profession;
			ProfessionDetailDTO detail = pu6ProfessionModel.Profession.ProfessionDetail;
			List<ActivityTypeCode_Tariff> result = new List<ActivityTypeCode_Tariff>();
			// In the base SQL, each ifnull(column, -1) = ifnull(@param, -1) test lets a NULL
			// parameter match only rows where that column is NULL, and a set value match only
			// equal values. A row's active interval starts at the later of the report startDate
			// and the row beginDate. It ends on the day before cancelDate when there is one, and
			// at endDate otherwise. Rows whose start falls after that end are dropped.
			StringBuilder sb = new StringBuilder(_selectActualActivityCommandText);

			// With a mark set, the row must carry that code; without one, the row's column must be
			// NULL, so a model with no mark never matches rows that have a mark.
			if (pu6SpecialMarkModel.SpecialMark1 != null)
				sb.Append(" and p.SpecialMark = @SpecialMark1 ");
			else
				sb.Append(" and p.SpecialMark is NULL ");

			if (pu6SpecialMarkModel.SpecialMark2 != null)
				sb.Append(" and p.SpecialMark2 = @SpecialMark2 ");
			else
				sb.Append(" and p.SpecialMark2 is NULL ");

			// The three OR branches accept a row when its start lies in the period, when its end
			// lies in the period, or when it starts before the period and ends after it. For a
			// period of days 10 to 20, a row active on days 5 to 25 fails the first two tests and
			// passes the third, while a row active on days 1 to 9 passes none.
			using (SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), GetConnection()))
			{
				cmd.Parameters.Add(CreateInputParameter("@StartDate", DbType.DateTime, startDate));
				cmd.Parameters.Add(CreateInputParameter("@EndDate", DbType.DateTime, endDate));
				// Int_NullValue is the sentinel for an unset integer. It is replaced by DBNull so
				// that the SQL ifnull turns it into -1 and matches rows with a NULL column.
				cmd.Parameters.Add(CreateInputParameter("@OkrbCode", DbType.Int32, profession.OKRBCode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.OKRBCode : (object)DBNull.Value));
				// Exactly one of @ProfessionId and @VellabexProfessionId carries the id and the other
				// is null. Rows are therefore matched by the column that fits the profession kind,
				// and the other column must be null in the row.
				if (profession.IsOKRBProfession)
				{
					cmd.Parameters.Add(CreateInputParameter("@ProfessionId", DbType.Int32, profession.ProfessionID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ProfessionID : (object)DBNull.Value));
					cmd.Parameters.Add(CreateInputParameter("@VellabexProfessionId", DbType.Int32, DBNull.Value));
				}
				else
				{
					cmd.Parameters.Add(CreateInputParameter("@ProfessionId", DbType.Int32, DBNull.Value));
					cmd.Parameters.Add(CreateInputParameter("@VellabexProfessionId", DbType.Int32, profession.ProfessionID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ProfessionID : (object)DBNull.Value));
				}

				cmd.Parameters.Add(CreateInputParameter("@SubCode", DbType.Int32, profession.Subcode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.Subcode : (object)DBNull.Value));
				// A missing detail object is treated like an unset detail id and matches rows
				// whose professionDetailId is NULL.
				if (detail != null)
					cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32, detail.ProfessionDetailID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? detail.ProfessionDetailID : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32, DBNull.Value));
				cmd.Parameters.Add(CreateInputParameter("@ComplexDoctorCode", DbType.Int32, profession.ComplexDoctorCode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ComplexDoctorCode : (object)DBNull.Value));

				// Both mark parameters are always bound, even when the appended condition uses IS
				// NULL and does not reference them.
				if (pu6SpecialMarkModel.SpecialMark1 != null)
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark1", DbType.String, pu6SpecialMarkModel.SpecialMark1.SpecialMarkCode != VELLABEX.Domain.Base.BaseDTO.String_NullValue ? pu6SpecialMarkModel.SpecialMark1.SpecialMarkCode : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark1", DbType.String, DBNull.Value));

				if (pu6SpecialMarkModel.SpecialMark2 != null)
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark2", DbType.String, pu6SpecialMarkModel.SpecialMark2.SpecialMarkCode != VELLABEX.Domain.Base.BaseDTO.String_NullValue ? pu6SpecialMarkModel.SpecialMark2.SpecialMarkCode : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark2", DbType.String, DBNull.Value));


				// SELECT DISTINCT removes duplicates, so each pair of code and tariff appears
				// once. Pairs with the same code and different tariffs still stay separate.
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ActivityTypeCode_Tariff dto = ParseReader(reader);
						result.Add(dto);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Matches rows by the same profession and special mark rules as GetActivityTypeCodes, but
		/// with no period parameters and no rowType filter. Rows of any dates and rows marked
		/// DELETE are therefore included, still only from reports with reply status 5.
		/// </summary>
		public List<ActivityTypeCode_Tariff> GetActivityTypeCodesForRejectionForm(PU6ProfessionModel pu6ProfessionModel, PU6SpecialMarkModel pu6SpecialMarkModel)
		{
			ProfessionDTO profession = pu6ProfessionModel.Profession;
			ProfessionDetailDTO detail = pu6ProfessionModel.Profession.ProfessionDetail;
			List<ActivityTypeCode_Tariff> result = new List<ActivityTypeCode_Tariff>();
			StringBuilder sb = new StringBuilder(_selectActualActivityForRejectionFormCommandText);

			if (pu6SpecialMarkModel.SpecialMark1 != null)
				sb.Append(" and p.SpecialMark = @SpecialMark1 ");
			else
				sb.Append(" and p.SpecialMark is NULL ");

			if (pu6SpecialMarkModel.SpecialMark2 != null)
				sb.Append(" and p.SpecialMark2 = @SpecialMark2 ");
			else
				sb.Append(" and p.SpecialMark2 is NULL ");

			using (SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), GetConnection()))
			{
				// Parameter binding repeats GetActivityTypeCodes but leaves out @StartDate and
				// @EndDate, which this SQL does not reference.
				cmd.Parameters.Add(CreateInputParameter("@OkrbCode", DbType.Int32, profession.OKRBCode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.OKRBCode : (object)DBNull.Value));
				if (profession.IsOKRBProfession)
				{
					cmd.Parameters.Add(CreateInputParameter("@ProfessionId", DbType.Int32, profession.ProfessionID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ProfessionID : (object)DBNull.Value));
					cmd.Parameters.Add(CreateInputParameter("@VellabexProfessionId", DbType.Int32, DBNull.Value));
				}
				else
				{
					cmd.Parameters.Add(CreateInputParameter("@ProfessionId", DbType.Int32, DBNull.Value));
					cmd.Parameters.Add(CreateInputParameter("@VellabexProfessionId", DbType.Int32, profession.ProfessionID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ProfessionID : (object)DBNull.Value));
				}

				cmd.Parameters.Add(CreateInputParameter("@SubCode", DbType.Int32, profession.Subcode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.Subcode : (object)DBNull.Value));

				if (detail != null)
					cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32, detail.ProfessionDetailID != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? detail.ProfessionDetailID : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32, DBNull.Value));

				cmd.Parameters.Add(CreateInputParameter("@ComplexDoctorCode", DbType.Int32, profession.ComplexDoctorCode != VELLABEX.Domain.Base.BaseDTO.Int_NullValue ? profession.ComplexDoctorCode : (object)DBNull.Value));

				if (pu6SpecialMarkModel.SpecialMark1 != null)
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark1", DbType.String, pu6SpecialMarkModel.SpecialMark1.SpecialMarkCode != VELLABEX.Domain.Base.BaseDTO.String_NullValue ? pu6SpecialMarkModel.SpecialMark1.SpecialMarkCode : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark1", DbType.String, DBNull.Value));

				if (pu6SpecialMarkModel.SpecialMark2 != null)
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark2", DbType.String, pu6SpecialMarkModel.SpecialMark2.SpecialMarkCode != VELLABEX.Domain.Base.BaseDTO.String_NullValue ? pu6SpecialMarkModel.SpecialMark2.SpecialMarkCode : (object)DBNull.Value));
				else
					cmd.Parameters.Add(CreateInputParameter("@SpecialMark2", DbType.String, DBNull.Value));

				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ActivityTypeCode_Tariff dto = ParseReader(reader);
						result.Add(dto);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Получает активность по ее идентификатору из выбранной строки в ППС-Отчете за определенный период
		/// </summary>
		/// <param name="rowId">Идентификатор обрабатываемой выбранной строки в ППС-Отчете</param>
		/// <returns>Активность</returns>
		public ActivityTypeCode_Tariff GetActivityTypeCodeByRowId(int rowId)
		{
			// Only the row's own columns are read, with no join to the report or reply status and
			// no rowType check.
			using (SQLiteCommand cmd = new SQLiteCommand(selectActivityTypeCodeByRowId, GetConnection()))
			{
				cmd.Parameters.Add(CreateInputParameter("@vellabexReportRowId", DbType.Int32, rowId));

				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					// Returns the first matching row. When the id matches no row, null is returned
					// after the using blocks close. Returning from inside the blocks still
					// disposes the reader and the command.
					if (reader.Read())
					{
						return ParseReader(reader);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Заполняет данные в соответствии с данными в строке reader
		/// </summary>
		/// <param name="reader">переменная хранит строку с данными</param>
		/// <returns>заполненный объект ActivityTypeCode_Tariff</returns>
		private static ActivityTypeCode_Tariff ParseReader(SQLiteDataReader reader)
		{
			ActivityTypeCode_Tariff dto = new ActivityTypeCode_Tariff();

			// Each NULL column becomes the BaseDTO null sentinel for that field's type, chosen by
			// the GetNullValue overload that fits the current field value. The DTO then holds that
			// sentinel instead of a typed read failing on NULL.
			dto.ActivityTypeCode = reader.IsDBNull(0) ? BaseDTO.GetNullValue(dto.ActivityTypeCode) : reader.GetString(0);
			dto.Tariff = reader.IsDBNull(1) ? BaseDTO.GetNullValue(dto.Tariff) : reader.GetDecimal(1);

			return dto;
		}
	}
}
