/*
 * Reads payer statuses from SQLite and picks the one in effect at the current moment. GetStatuses
 * pairs each status definition with its history rows and maps each row to a PayerStatusForDict,
 * replacing null columns with defaults. ActualStatus calls GetStatuses and filters that list by
 * the current local time. Only the connection string is kept, and every call opens its own
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using VELLABEX.Domain.Base;

namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{
    public class PayerStatusForDict
    {
        public int VELLABEXOrgStatusID { get; set; }
        public string StatusCode { get; set; }
        public string StatusFullName { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// orgCode becomes StatusCode and statusName becomes StatusFullName.
        /// </summary>
        public PayerStatusForDict(int vellabexOrgStatusId, DateTime beginDate, DateTime expireDate, string orgCode, string statusName)
        {
            VELLABEXOrgStatusID = vellabexOrgStatusId;
            BeginDate = beginDate;
            ExpireDate = expireDate;
            StatusCode = orgCode;
            StatusFullName = statusName;
        }
    }

    public class PayerStatusForDictHelpers
    {
        private string _connStr;

        public PayerStatusForDictHelpers(string connStr)
        {
            _connStr = connStr;
        }

        public PayerStatusForDict ActualStatus()
        {
            List<PayerStatusForDict> statuses = GetStatuses();
            DateTime actualDate = DateTime.Now;
            // Find returns the first row in query order that covers now, or null if none does. A
            // MinValue begin date comes from a null column and always passes the begin check.
            return statuses.Find( item => item.BeginDate <= actualDate && (actualDate <= item.ExpireDate 	||
                                                                           item.ExpireDate == DateTime.MinValue) );	// Если дата истечения пустая, значит статус актуален до настоящего времени
        }

        public List<PayerStatusForDict> GetStatuses()
        {
            List<PayerStatusForDict> items = new List<PayerStatusForDict>();
            using (SQLiteConnection conn = new SQLiteConnection(_connStr))
            {
                conn.Open();
                // The join is an inner join, so a status with no history row is never returned.
                // With no ORDER BY, the row order that Find depends on is whatever SQLite yields.
                string getStatusesQuery = "SELECT s.vellabexOrgStatusId, sh.beginDate, sh.endDate, s.vellabexOrgCode, s.vellabexOrgKindName " +
                                          "FROM tblVELLABEXOrgStatus s, tblPayerStatusHist sh " +
                                          "WHERE s.vellabexOrgStatusId = sh.vellabexOrgStatusId ";
                using (SQLiteCommand command = new SQLiteCommand(getStatusesQuery, conn))
                {
                    using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                    {
                        while (reader.Read())
                        {
                            // The id column is read as a 16-bit value and widened, and a null id
                            // becomes BaseDTO.Int_NullValue. Null dates become DateTime.MinValue,
                            // which ActualStatus treats as an open-ended expiry, and null text
                            // becomes an empty string.
                            var statusItem = new PayerStatusForDict(
                                                 reader.IsDBNull(0) ? BaseDTO.Int_NullValue : Convert.ToInt32(reader.GetInt16(0))
                                                 , reader.IsDBNull(1) ? DateTime.MinValue : reader.GetDateTime(1)
                                                 , reader.IsDBNull(2) ? DateTime.MinValue : reader.GetDateTime(2) 
                                                 , reader["vellabexOrgCode"] == DBNull.Value ? "" : reader["vellabexOrgCode"].ToString()
                                                 , reader["vellabexOrgKindName"] == DBNull.Value ? "" : reader["vellabexOrgKindName"].ToString());

                            items.Add(statusItem);
                        }
                    }
                }
            }

            return items;
        }
    }

}
