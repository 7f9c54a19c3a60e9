using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;

using log4net;

using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.Base;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class VELLABEXRowDB : BaseDB, IPPSRowDB
    {
        /// <summary>
        /// Загружает из базы данных строку из ПМ 
        /// </summary>
        /// <param name="rowId">идентификатор строки в ПМ</param>
        /// <returns>Объект со строкой из ПМ</returns>
        public VELLABEXRowDTO LoadRow(int rowId)
        {
            // A row that is still in force takes priority; only if none exists is the cancelled
            // version used.
            return LoadRowWithNoCancelDate(rowId) ?? LoadRowWithCancelDate(rowId);
        }

        public VELLABEXRowDTO LoadRow(int rowID, int reportID)
        {
            string commandText = _selectRowCommandText +
                                 " where vellabexReportRowId = " + rowID + " and p.vellabexReportID <" + reportID;

            return ExecuteLoadRowSQL(commandText);
        }

        public VELLABEXRowDTO LoadRowWithCancelDate(int rowId)
        {
            string commandText = _selectRowCommandText + " where vellabexReportRowId = " + rowId +
                                 " and cancelDate is not null order by p.vellabexReportID desc, vellabexReportRowID desc limit 1";
            return ExecuteLoadRowSQL(commandText);
        }

        public VELLABEXRowDTO LoadRowWithNoCancelDate(int rowId)
        {
            string commandText = _selectRowCommandText + " where vellabexReportRowId = " + rowId +
                                 " and cancelDate is null";
            return ExecuteLoadRowSQL(commandText);
        }

        private VELLABEXRowDTO ExecuteLoadRowSQL(string commandText)
        {
            VELLABEXRowDTO result = null;

            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand(commandText, BaseDB.GetConnection()))
            {
                // Получаем данные о строке
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Every matching row is parsed and only the last one is kept; the result is
                    // null when nothing matches.
                    while (reader.Read())
                    {
                        result = ParseReader(reader);
                    }
                }
            }

            return result;
        }

        public int GetRowsCount()
        {
            int result = -1;
            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand("select count(*) from tblVELLABEXReportRow", BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // count(*) is never NULL, so in practice the count is returned and -1
                        // remains only if no row is read.
                        result = reader.IsDBNull(0) ? BaseDTO.GetNullValue(result) : reader.GetInt32(0);
                    }
                }
            }
            return result;
        }

        public List<VELLABEXRowDTO> LoadReportRows(int reportID)
        {
            string commandText = _selectRowCommandText + " where p.vellabexReportId = " + reportID;
            List<VELLABEXRowDTO> result = new List<VELLABEXRowDTO>();

            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand(commandText, BaseDB.GetConnection()))
            {
                // Получаем данные о строке
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        VELLABEXRowDTO tempRow = ParseReader(reader);
                        result.Add(tempRow);
                    }
                }
            }

            return result;
        }

        public List<VELLABEXRowDTO> LoadAllRows(bool ascSort = true)
        {
            List<VELLABEXRowDTO> result = new List<VELLABEXRowDTO>();
            string commandText = _selectRowCommandText +
                   " left join tblppsReply reply on reply.vellabexReportId = p.vellabexReportId" +
                   "  where ifnull(vellabexStatus, " + Convert.ToInt32(ReplyStatusEnum.NO_APPOINTMENT) + ") = " +
                   Convert.ToInt32(ReplyStatusEnum.NO_APPOINTMENT);
            // With the default ascending order no ORDER BY is added, so rows come back in whatever
            // order SQLite returns them.
            if (!ascSort)
            {
                commandText += " order by p.vellabexReportRowID desc";
            }

            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand(commandText, BaseDB.GetConnection()))
            {
                // Получаем данные о строке
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        VELLABEXRowDTO tempRow = ParseReader(reader);
                        result.Add(tempRow);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Загружает из базы данных периоды действия строк ПМ
        /// </summary>
        /// <param name="startDate">начальная дата</param>
        /// <param name="endDate">конечная дата</param>
        /// <returns>Коллекция строк ПМ, актуальных в данном периоде</returns>
        public List<VELLABEXRowDTO> LoadActualFromDB(DateTime startDate, DateTime endDate)
        {
            // Either bound being MinValue or the BaseDTO null value makes the method return null
            // rather than an empty list.
            if ((startDate == DateTime.MinValue) || (BaseDTO.IsNullValue(startDate)))
                return null;
            if ((endDate == DateTime.MinValue) || (BaseDTO.IsNullValue(endDate)))
                return null;

            // возвращаем актуальные строки
            return LoadActualRows(startDate, endDate);
        }

        /// <summary>
        /// Отбирает актуальные строки в периоде
        /// </summary>
        /// <param name="startDate">начальная дата</param>
        /// <param name="endDate">конечная дата</param>
        /// <returns>Коллекция строк ПМ, актуальных в данном периоде</returns>
        private List<VELLABEXRowDTO> LoadActualRows(DateTime startDate, DateTime endDate)
        {
            // Получаем все строки
            List<VELLABEXRowDTO> rowsList = LoadAllRows();
            List<VELLABEXRowDTO> result = new List<VELLABEXRowDTO>();

            foreach (VELLABEXRowDTO row in rowsList)
            {
                if (IsActualRow(row, startDate, endDate))
                    result.Add(row);
            }

            return result;
        }

        /// <summary>
        /// Проверяет актуальна ли строка в периоде
        /// </summary>
        /// <param name="row">строка отчета</param>
        /// <param name="startDate">начальная дата</param>
        /// <param name="endDate">конечная дата</param>
        /// <returns>Да/нет</returns>
        private static bool IsActualRow(VELLABEXRowDTO row, DateTime startDate, DateTime endDate)
        {
            // не загружаем удаленные
            if (row.ActualDateFrom.Date > row.ActualDateTo.Date) return false;

            // если строка отменена то действует до ее даты отмены, т.е. даты на которую действует другая строка, а не до текущей даты
            DateTime rowEndDate;
            // A cancelled row ends the day before its cancel date; for example, a cancel date of 1
            // March gives an end of 28 or 29 February.
            if (BaseDTO.IsNullValue(row.CancelDate) == false && row.CancelDate != DateTime.MinValue)
                rowEndDate = row.CancelDate.AddDays(-1);
            else
                rowEndDate = row.EndDate;

            // строка не может быть актуальной, если предыдущая или строка с текущей датой
            // изменила ее дату начала и тем самым отменила действие старой
            DateTime rowStartDate = row.ReportStartDate > row.BeginDate ? row.ReportStartDate : row.BeginDate;
            if (rowStartDate.Date > rowEndDate.Date) return false;

            // Отсекаем заголовки
            if (row.RowType == RowTypeEnum.Header) return false;

            // отбираем по дате начала и :
            if (rowEndDate.Date >= startDate.Date && rowEndDate.Date <= endDate.Date) return true;

            // или по периоду строки
            if (rowStartDate.Date > startDate.Date && rowEndDate.Date <= endDate.Date) return true;

            // или по периоду
            if (rowStartDate.Date <= endDate.Date && rowEndDate.Date >= endDate.Date) return true;

            // иначе не выбираем
            return false;
        }

        /// <summary>
        /// Считывает данные с записи о строке ПМ
        /// </summary>
        /// <param name="reader">объект доступа к данным микробазы данных SQlite</param>
        /// <returns>объект со строкой ПМ</returns>
        private static VELLABEXRowDTO ParseReader(SQLiteDataReader reader)
        {
            VELLABEXRowDTO result = new VELLABEXRowDTO();

            // The column indexes below follow the order of _selectRowCommandText; reordering that
            // list means updating every index here.
            result.ReportRowId = Convert.ToInt32(reader.GetDecimal(0));

            // Номер по порядку
            result.OrderNum = reader.GetInt32(1);

            // Основание для назначения
            result.Reason = reader.IsDBNull(2) ? BaseDTO.String_NullValue : reader.GetString(2);

            // идентификатор должности по ОКРБ
            result.ProfessionCode = reader.IsDBNull(3) ? BaseDTO.Int_NullValue : reader.GetInt32(3);

            // Наименование структурного подразделения
            result.DepartmentName = reader.IsDBNull(4) ? BaseDTO.String_NullValue : reader.GetString(4);

            // Служебная отметка
            result.SpecialMark = reader.IsDBNull(5) ? BaseDTO.String_NullValue : reader.GetString(5);

            // Вругодность: Показатель вредности и опасности
            result.ActivityTypeCode = reader.IsDBNull(6) ? BaseDTO.String_NullValue : reader.GetString(6);

            // Вругодность: Класс условий труда
            result.Tariff = reader.IsDBNull(7) ? BaseDTO.Decimal_NullValue : reader.GetDecimal(7);

            // Должность
            result.VELLABEXProfessionName = reader.GetValue(8) == DBNull.Value ? "" : reader.GetString(8);

            // идентификатор основание назначения
            result.ReasonId = reader.IsDBNull(9) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetDecimal(9));

            // Код подразделения
            result.DepartmentCode = reader.IsDBNull(10) ? BaseDTO.String_NullValue : reader.GetString(10);

            // должность (тарификационный список)
            result.ProfessionSubCode = reader.IsDBNull(11) ? BaseDTO.Int_NullValue : reader.GetInt32(11);

            // Ид отчета
            result.ReportId = Convert.ToInt32(reader.GetDecimal(12));

            // ид должности в ПМ
            result.ProfessionId = Convert.ToInt32(reader.IsDBNull(13) ? reader.GetDecimal(14) : reader.GetDecimal(13));

            // +идентификатор детализации должности
            if (!reader.IsDBNull(15))
            {
                result.ProfessionDetailId = reader.GetInt32(15);
                ProfessionDetailDB detailDB = new ProfessionDetailDB();
                // Opens a separate lookup for every row that has a detail id, while the outer
                // reader is still open.
                result.ProfessionDetailCode = detailDB.GetProfessionDetailById(result.ProfessionDetailId).ProfessionDetailCode;
            }

            // +служебная отметка 2
            result.SpecialMark2 = reader.IsDBNull(16) ? BaseDTO.String_NullValue : reader.GetString(16);

            // +число штатных единиц
            result.WorkplacesAmount = reader.IsDBNull(17) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetInt64(17));

            // +дата начала действия строки
            result.BeginDate = reader.IsDBNull(18) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(18);

            // +дата окончания действия строки - до какой даты должно действовать назначение строки отчета ПМ
            result.EndDate = reader.IsDBNull(19) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(19);

            // +тип строки
            result.RowType = (RowTypeEnum)Enum.Parse(typeof(RowTypeEnum), reader.GetString(20), true);

            // +дата отмены строки
            result.CancelDate = reader.IsDBNull(21) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(21);

            // +идентификатор родительской строки
            result.ParentRowID = reader.IsDBNull(22)
                                     ? BaseDTO.Int_NullValue
                                     : Convert.ToInt32(reader.GetDecimal(22));

            // +дата начала действия отчета ПМ
            result.ReportStartDate = reader.IsDBNull(23) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(23);

            // +ПМ изменяющий данную строку
            result.DeletedByRow = reader.IsDBNull(24) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetDecimal(24));

            // +ПМ не обработан в ИС ПУ-6
            result.IsUnloaded = reader.IsDBNull(25) ? false : (reader.GetDecimal(25) == 1);

            // +дата начала выгрузки ПМ (в случае отмены ПМ)
            result.StartDate = reader.IsDBNull(26) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(26);

            // код комплексного врача в котором используется данный врач
            result.ComplexDoctorCode = reader.IsDBNull(27) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetDecimal(27));

            // код вакансии должности
            result.IsProfessionByUse = reader.IsDBNull(28) ? false : (reader.GetDecimal(28) == 0) ? false : true;

            // ПМ изменяющий данную строку по номеру ПМ
            result.DeletedByReportNum = reader.IsDBNull(29) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetDecimal(29));

            // код раб. подразделения
            result.PayerSubdivisionId = reader.IsDBNull(30) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetDecimal(30));

            // признак, указывающий должность ОКРБ или нет (пока используется если IncludeProfession = 0, например при выгрузке для 4 отчета)
            result.IsOKRBProfession = reader.GetBoolean(31);

            result.CertificationOrderDate = reader.IsDBNull(32) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(32);
            result.CertificationOrderNum = reader.IsDBNull(33) ? BaseDTO.String_NullValue : reader.GetString(33);
            return result;
        }

        /// <summary>
        /// The explicit interface implementations throw, so callers that use IPPSRowDB must not
        /// call them; the public LoadAllRows overload on the class is a different member and works.
        /// </summary>
        List<VELLABEXRowDTO> IPPSRowDB.LoadAllRows(bool ascSort)
        {
            throw new NotSupportedException();
        }

        List<VELLABEXRowDTO> IPPSRowDB.LoadAllRows(int payerId, bool ascSort)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// payerId is not passed to GetPeriods, so the result does not depend on it.
        /// </summary>
        public List<Period> LoadActualPeriods(int payerId, string activityTypeCode, decimal tariff, int professionCode, bool isOkrb, int professionSubCode, string specialMark1, string specialMark2, int complexDoctorCode, int professionDetailCode, int professionDetailTypeCode)
        {
            PeriodDB periodDB = new PeriodDB();

            // запоминаем строки с необходимым типом занятости и вругодности
            IEnumerable<Period> actual = periodDB.GetPeriods(activityTypeCode, tariff, professionCode, isOkrb, professionSubCode, specialMark1, specialMark2, complexDoctorCode, professionDetailCode, professionDetailTypeCode);

            // если строки есть - отбираем актуальные даты
            return PeriodsCombiner.Combine(actual);
        }

        public List<Period> LoadActualPeriodsForOldPU6(int payerId, string activityTypeCode, int? professionCode)
        {
            throw new NotSupportedException();
        }

        public List<Period> LoadActualPeriods(int payerId)
        {
            throw new NotSupportedException();
        }

        public bool IsExistReportRow(int payerId)
        {
            throw new NotSupportedException();
        }

        public void UpdateComplexDoctorCodeForReportRows()
        {
            // Turns stored zero codes into NULL, so zero is not read as a real complex doctor
            // code.
            using (SQLiteCommand cmd = new SQLiteCommand("update tblVELLABEXReportRow set ComplexDoctorCode = null where ComplexDoctorCode = 0", BaseDB.GetConnection()))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void UpdateOkrbProfessionSubCodeForReportRows()
        {
            // Only rows that have an ОКРБ profession id get a default sub code of 0.
            using (SQLiteCommand cmd = new SQLiteCommand("update tblVELLABEXReportRow set SubCode = 0 where professionId is not null and subCode is null", BaseDB.GetConnection()))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public List<int> GetActualYears()
        {
            List<int> result = new List<int>();

            // Выполняем выборку
            string selectCommand = "select Cast( min( strftime('%Y', beginDate) ) as Integer) from tblVELLABEXReportRow;";
            // These defaults are used when the table is empty or the dates are NULL.
            int startYear = 2009;
            int endYear = DateTime.Now.Year;
            using (SQLiteCommand cmd = new SQLiteCommand(selectCommand, BaseDB.GetConnection()))
            {
                // Получаем данные о строке
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            startYear = reader.GetInt32(0);
                        }
                    }
                }
            }
            // If the latest end year is earlier than startYear, the loop below runs no times and
            // the list is empty.
            selectCommand = "select Cast( max(strftime('%Y', endDate)) as Integer) from tblVELLABEXReportRow;";
            using (SQLiteCommand cmd = new SQLiteCommand(selectCommand, BaseDB.GetConnection()))
            {
                // Получаем данные о строке
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            endYear = reader.GetInt32(0);
                        }
                    }
                }
            }

            // Both ends are included; for example, rows from 2012 to 2014 give 2012, 2013 and
            // 2014.
            for (int i = startYear; i <= endYear; i++)
            {
                result.Add(i);
            }

            return result;
        }


        /// <summary>
        /// Shared SELECT prefix; the callers append their own join, WHERE and ORDER BY text to it,
        /// so it must end in the table join with a trailing space.
        /// </summary>
        private string _selectRowCommandText = @"select p.vellabexReportRowID, p.orderNum,
                                p.reason, p.okrbCode, p.payerSubDivision, p.specialMark, p.activityTypeCode, p.Tariff,
                                p.vellabexProfessionName, p.reasonID, p.subDivisionCode, p.subCode, p.vellabexReportId, 
                                p.vellabexProfessionId, p.professionId, p.professionDetailID, p.specialMark2,
                                p.workPlacesAmount, p.beginDate, p.endDate, p.rowType, p.cancelDate, p.parentID, 
                                r.startDate, p.deletedByRow, r.isClosed, r.StartDate, p.complexDoctorCode,
                                p.isProfessionByUse, p.deletedByReportNum, p.payerSubdivisionId, p.isOKRBProfession, p.CertificationOrderDate, p.CertificationOrderNum
                                from tblVELLABEXReportRow p inner join tblVELLABEXReport r on r.vellabexReportID = p.vellabexReportID ";
    }
}
