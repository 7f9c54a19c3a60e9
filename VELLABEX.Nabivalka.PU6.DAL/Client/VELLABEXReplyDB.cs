/*
 * Reads a report's reply and its error messages from the SQLite database. LoadFromDB selects the
 * reply by report identifier and builds a VELLABEXReply from the first returned row only. It then
 * passes that object to LoadMessagesFromDB, which fills the reply's Messages collection keyed by
 * report row order number. Both queries use the connection from BaseDB.GetConnection.
 * ReplyStatusToDB converts a status back to its integer form.
 */
using System;
using System.Data.SQLite;

using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.Base;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class VELLABEXReplyDB : BaseDB
    {
        /// <summary>
        /// Загружает из базы данных ответ на отчет
        /// </summary>
        /// <param name="reportID">Идентификатор отчета</param>
        /// <returns>Объект, представляющий ответ на отчет</returns>
        public VELLABEXReply LoadFromDB(int reportID)
        {
            // Stays null when no reply row exists for the report, so callers must handle a null
            // result.
            VELLABEXReply result = null;

            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand("select vellabexReplyID, vellabexReportID, vellabexStatus, payerID," +
                "formDate from tblVELLABEXReply where vellabexReportID = " + reportID,
                BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Если есть данные - читаем
                    if (reader.Read())
                    {
                        result = new VELLABEXReply();
                        result.ReplyId = (Convert.ToInt32(reader.GetDecimal(0)));
                        result.ReportId = (Convert.ToInt32(reader.GetDecimal(1)));
                        // The stored value is compared only with the integer of NO_APPOINTMENT, so
                        // any other stored value, including unknown ones, maps to WRONG.
                        result.Status = Convert.ToInt32(reader.GetInt16(2)) == Convert.ToInt32(ReplyStatusEnum.NO_APPOINTMENT)
                            ? ReplyStatusEnum.NO_APPOINTMENT
                            : ReplyStatusEnum.WRONG;
                        // A null formDate becomes DateTime.MinValue, not the BaseDTO null marker.
                        result.Date = reader.IsDBNull(4) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(4));

                        // Загружаем сообщения об ошибках 
                        LoadMessagesFromDB(result);
                    }

                    // Закрываем cursor
                    reader.Close();
                }
            }

            // Возвращаем полученный ответ
            return result;
        }

        /// <summary>
        /// Загружает список сообщений об ошибках 
        /// </summary>
        /// <param name="reply">объект, представляющий ответ на отчет</param>
        private void LoadMessagesFromDB(VELLABEXReply reply)
        {
            // The left join keeps messages that are not tied to a report row; their ORDERNUM is
            // NULL, and SQLite sorts NULLs first in ascending order.
            const string CommandText =
                @"SELECT row.ORDERNUM, rm.MESSAGE  FROM TBLPPSREPLY AS reply
                  INNER JOIN  TBLPPSREPLYMESSAGE AS rm ON reply.PPSREPLYID = rm.PPSREPLYID
                  LEFT OUTER JOIN  TBLPPSREPORTROW AS row ON row.PPSREPORTROWID = rm.PPSROWID
                  WHERE (reply.PPSREPLYID = @ReplyId) 
                  ORDER BY row.orderNum";

            // Выполняем выборку
            using (SQLiteCommand cmd = new SQLiteCommand(CommandText, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@ReplyId", System.Data.DbType.Int32, reply.ReplyId));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Declared outside the loop, so a row with NULL ORDERNUM reuses the last order
                    // read, which is 0 before any numbered row.
                    int order = 0;
                    string message = "";
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            order = reader.GetInt32(0);
                        }
                        message = reader.GetString(1);
                        // All order-0 messages are joined into one entry, so "A" then "B" gives
                        // Messages[0] = "AB", while the first order-0 message and every other
                        // order go through Add.
                        if ((order == 0) && (reply.Messages.ContainsKey(0)))
                        {
                            reply.Messages[0] = reply.Messages[0] + message;
                        }
                        else
                        {
                            // Добавляем в коллекцию все ошибки
                            reply.Messages.Add(order, message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Преобразует перечисление статуса ответа на отчет к целочисленному значению
        /// </summary>
        /// <param name="status">статус ответа</param>
        /// <returns>целочисленное значение статуса ответа</returns>
        private int ReplyStatusToDB(ReplyStatusEnum status)
        {
            // Only these two statuses have a database value; any other status throws.
            if (status == ReplyStatusEnum.WRONG || status == ReplyStatusEnum.NO_APPOINTMENT)
            {
                return Convert.ToInt32(status);
            }
            throw new Exception();
        }
    }
}
