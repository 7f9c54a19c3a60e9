/*
 * Reads and clears report data in the local SQLite database. GetReports lists reports that have a
 * reply with status 5 together with their reply form date and import date. The inner joins leave
 * out reports that lack a reply row or an import-date row. DeleteAllReports empties the four
 * report tables, either in a transaction of its own or inside a connection and transaction the
 * caller supplies, as ReportsCopier does before it copies. GetAcceptedReportCount counts the
 * reports with status 5.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class ReportDB : BaseDB
    {
        /// <summary>
        /// The WHERE repeats the join condition; only the status-5 test filters. GetReports reads
        /// id, startDate, formDate and importDate by ordinals 0 to 3.
        /// </summary>
        static readonly string selectCmd =
            @"SELECT r.vellabexReportId, r.startDate, reply.formDate, a.importDate FROM tblVELLABEXReport r INNER JOIN tblVELLABEXReply reply ON r.vellabexReportId = reply.vellabexReportId INNER JOIN tblVELLABEXReportAddition a ON r.vellabexReportId = a.vellabexReportId WHERE r.vellabexReportId = reply.vellabexReportId AND reply.vellabexStatus = 5 ";

        static readonly string deleteReports = @"DELETE FROM tblVELLABEXReport";
        static readonly string deleteRows = @"DELETE FROM tblVELLABEXReportRow";
        static readonly string deleteReplies = @"DELETE FROM tblVELLABEXReply";
        static readonly string deleteImportDates = @"DELETE FROM tblVELLABEXReportAddition";

        public List<Report> GetReports()
        {
            using (SQLiteCommand command = new SQLiteCommand(selectCmd, GetConnection()))
            {
                return GetReports(command);
            }
        }

        /// <summary>
        /// The command is executed by the caller's wrapper, and its results are mapped one Report
        /// per row in the order SQLite returns them, since the query has no ORDER BY.
        /// </summary>
        private static List<Report> GetReports(SQLiteCommand command)
        {
            List<Report> result = new List<Report>();

            using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
            {
                while (reader.Read())
                {
					var report = new Report();
					// The id is read as a decimal and narrowed with Convert.ToInt32, which throws
					// OverflowException outside the Int32 range.
					report.ReportId = Convert.ToInt32(reader.GetDecimal(0));
					report.StartDate = reader.GetDateTime(1);
					report.ReplyFormDate = reader.GetDateTime(2);
					report.ImportDate = reader.GetDateTime(3);
					result.Add(report);
                }
            }

            return result;
        }

        /// <summary>
        /// All four deletes commit together; if any one throws, the rollback restores every table
        /// and the exception is rethrown.
        /// </summary>
        public void DeleteAllReports()
        {
            var conn = GetConnection();
            var tx = conn.BeginTransaction();
            try
            {
                DeleteAllReports(conn, tx);
                tx.Commit();
            }
            catch (Exception)
            {
                tx.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Child tables are cleared before tblVELLABEXReport so that any references to reports are
        /// gone before the reports themselves; keep this order when adding tables.
        /// </summary>
        public void DeleteAllReports(SQLiteConnection conn, SQLiteTransaction tx)
        {
            // Every statement runs on the given connection and transaction, so commit or rollback
            // is the caller's job.
            DeleteReplies(conn, tx);
            DeleteRows(conn, tx);
            DeleteImportDates(conn, tx);
            DeleteReports(conn, tx);
        }

        /// <summary>
        /// Each delete helper has no WHERE and empties its whole table.
        /// </summary>
        private static void DeleteReports(SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(deleteReports, conn, tx))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void DeleteRows(SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(deleteRows, conn, tx))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void DeleteReplies(SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(deleteReplies, conn, tx))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void DeleteImportDates(SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(deleteImportDates, conn, tx))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns 0 when no row is read and -1 when the count is NULL; otherwise it returns the
        /// number of reports whose reply has status 5.
        /// </summary>
        public static int GetAcceptedReportCount()
        {
            int count = 0;

            using (SQLiteCommand command = new SQLiteCommand("select count(*) from tblVELLABEXReport report inner join tblVELLABEXReply reply on report.VELLABEXReportId = reply.VELLABEXReportId where reply.VELLABEXStatus = 5;", GetConnection()))
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        count = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
                    }
                }
            }

            return count;
        }
	}
}
