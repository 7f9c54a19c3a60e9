/*
 * Imports accepted reports from a separate SQLite report file into the local database. The
 * constructor opens a connection to that file and keeps it until Dispose. CopyReports first checks
 * that the file's payer matches the local one, or saves the file's payer when none exists locally.
 * It then deletes all local reports and copies reports, import dates, rows and replies for
 * status-5 replies, all in one local transaction. After the commit it runs follow-up updates one
 * by one outside that transaction: row code updates, clearing dangling deletedBy links, refreshing
 * dictionaries when the file's version is newer and setting null OKRB subcodes to 0. Finally it
 * returns the source and loaded counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class ReportsCopier : BaseDB, IDisposable
    {
        /// <summary>
        /// Opened in the constructor and used for the copy selects, the payer checks, the version
        /// check and the source count; CopyDictionaries opens its own second connection from
        /// reportsConnectionString.
        /// </summary>
        private readonly SQLiteConnection reportsConnection;
        private readonly string reportsConnectionString;

        /// <summary>
        /// Both are read with ExecuteScalar, so only the first tblPayer row of the report file
        /// counts.
        /// </summary>
        private const string SelectPayerId = "SELECT payerId FROM tblPayer";
        private const string SelectPayerUNP = "SELECT unp FROM tblPayer";

        /// <summary>
        /// "1 = 1" has no effect; reports, rows and replies are all limited to status-5 replies, so
        /// the three copied sets stay consistent with each other.
        /// </summary>
        private const string SelectReportsCmd =
            @"SELECT r.* FROM tblVELLABEXReport r    INNER JOIN tblVELLABEXReply rep ON r.vellabexReportId = rep.vellabexReportId WHERE 1 = 1 AND rep.vellabexStatus = 5 ORDER BY r.vellabexReportId ";

        private const string SelectRowsCmd =
            @"SELECT rr.* FROM tblVELLABEXReportRow rr    INNER JOIN tblVELLABEXReply rep ON rr.vellabexReportId = rep.vellabexReportId WHERE 1 = 1 AND rep.vellabexStatus = 5 ORDER BY rr.vellabexReportRowId ";

        private const string SelectRepliesCmd =
            @"SELECT rep.* FROM tblVELLABEXReply rep WHERE 1 = 1 AND rep.vellabexStatus = 5 ORDER BY rep.vellabexReportId ";

        /// <summary>
        /// Adds one row, dated with SQLite's date('now') (UTC, YYYY-MM-DD), for every report in the
        /// local tblVELLABEXReport. It runs right after the delete and the report copy in the same
        /// transaction, so it covers exactly the reports just copied.
        /// </summary>
        private const string InsertImportDateCmd =
            @"INSERT INTO tblVELLABEXReportAddition(vellabexReportId, importDate) SELECT vellabexReportId, date('now') FROM tblVELLABEXReport ORDER BY vellabexReportId ";

        /// <summary>
        /// The connection stays open until Dispose, so instances should be disposed, for example in
        /// a using block.
        /// </summary>
        public ReportsCopier(string reportDBFileName)
        {
            reportsConnectionString = string.Format("Data Source={0}", reportDBFileName);
            reportsConnection = new SQLiteConnection(reportsConnectionString);
            reportsConnection.Open();
        }

        public void CopyReports(out int countReportsInSource, out int countLoadedReports)
        {
            var payerDB = new PayerDB();
            if (payerDB.PayerExists())
            {
                // A local payer must match the file's payerId and UNP; otherwise
                // DifferentPayersException is thrown before anything is deleted.
                if (!ArePayersTheSame())
                {
                    throw new DifferentPayersException();
                }
            }
            else
            {
                // No local payer exists, so the payer is read from the report file and saved. This
                // happens outside the transaction below, so the payer stays saved even if the copy
                // then fails.
                var payer = payerDB.GetPayerForImportReportRows(reportsConnectionString);
                payerDB.SavePayer(payer);
            }

            var conn = GetConnection();

            // Delete and copy share one transaction, so a failure anywhere rolls back to the
            // reports held before the import.
            using (var tx = conn.BeginTransaction())
            {
                try
                {
                    var reportDB = new ReportDB();
                    reportDB.DeleteAllReports(conn, tx);

                    CopyNewReports(conn, tx);

                    tx.Commit();
                }
                catch (Exception)
                {
                    tx.Rollback();
                    throw;
                }
            }

            // These run after the commit, each on its own; a failure here leaves the copied
            // reports in place.
            new VELLABEXRowDB().UpdateComplexDoctorCodeForReportRows();
            new VELLABEXRowDB().UpdateOkrbProfessionSubCodeForReportRows();

            FixDeletedByForUnloadedReportsRows();

            CopyDictionaries();

            SetSubCodeToZeroForOKRBProfessionInDictionary();

            // The counts can differ: the source count includes reports with no reply (LEFT JOIN
            // gives NULL status), while the loaded count needs a status-5 reply. For example, 3
            // accepted, 1 unanswered and 1 with another status gives 4 in the source and 3 loaded.
            countReportsInSource = GetAcceptedOrWithoutReplyReportCountInSource();
            countLoadedReports = ReportDB.GetAcceptedReportCount();
        }

        private void FixDeletedByForUnloadedReportsRows()
        {
            var conn = GetConnection();

            // Finds rows whose deletedByRow names a row id that is not in the local table, such as
            // a row of a report that was not copied.
            var getReportRowsWithEmptyPointers = new SQLiteCommand("select vellabexReportRowId from tblVELLABEXReportRow r " +
                                                                   " where deletedByRow is not null " +
                                                                   " and not exists (select * from tblVELLABEXReportRow rr where rr.vellabexReportRowId = r.deletedByRow)", conn);

            var idList = new List<int>();
            // The ids are collected and the reader is closed before any UPDATE runs on the same
            // connection.
            using (SQLiteDataReader reader = getReportRowsWithEmptyPointers.ExecuteReader())
            {
                while (reader.Read())
                {
                    idList.Add(Convert.ToInt32(reader.GetDecimal(0)));
                }
            }

            getReportRowsWithEmptyPointers.Dispose();

            // Clears the cancel date and both deletedBy fields, one UPDATE per id, with no
            // transaction.
            foreach (int idValue in idList)
            {
                var clearReportRowFields = new SQLiteCommand("update tblVELLABEXReportRow set cancelDate = null, deletedByRow = null, deletedByReportNum = null " +
                                                             " where vellabexReportRowId = @rowId", conn);
                clearReportRowFields.Parameters.AddWithValue("@rowId", idValue);
                clearReportRowFields.ExecuteNonQuery();

                clearReportRowFields.Dispose();
            }
        }

        /// <summary>
        /// Copies dictionaries only when the file's version is greater than the local one. For
        /// example, local 3 and file 5 refreshes and stores 5, while local 5 and file 5 skips the
        /// refresh, so importing the same file again does not recopy.
        /// </summary>
        public void CopyDictionaries()
        {
            using (SQLiteConnection conn = GetConnection())
            {
                using (var reportConn = new SQLiteConnection(reportsConnectionString))
                {
                    reportConn.Open();

                    // A missing or unreadable version comes back as 0 from GetDictionariesVersion,
                    // so a file without one never triggers a refresh.
                    var refreshDictionaryVersion = GetDictionariesVersion(conn, "tblPU6Param");

                    var reportDictionariesVersion = GetDictionariesVersion(reportConn, "tblReportParam");

                    if (refreshDictionaryVersion < reportDictionariesVersion)
                    {
                        var refresher = new DictionaryRefresherSqlCeFromSqlCe();

                        var prefixedDictionary = new List<string>
                        {
                            "TBLCOMPLEXDOCTOR",
                            "TBLORGSUBTYPE",
                            "TBLPPSACTIVITYTYPECODE",
                            "TBLPPSORGSTATUS",
                            "TBLPPSProfession",
                            "TBLPROFESSIONDETAIL",
                            "TBLTARIFF",
                            "TBLPPSACTIVITYTYPECODE_TARIFF",
                            "TBLPPSTOOKRB2017",
                        };

                        // The tables in this list go through UpdateTables, and those in the next
                        // list through UpdateTablesWithOnlySourceColumns, with the report file as
                        // source and the local database as target.
                        refresher.UpdateTables(prefixedDictionary, reportConn, conn);

                        var notPrefixedDictionary = new List<string>
                        {
                            "TBLPPSPROFESSIONOKRB",
                            "TBLPPSSPECIALMARK"
                        };

                        refresher.UpdateTablesWithOnlySourceColumns(notPrefixedDictionary, reportConn, conn);

                        // The version is written only after both updates finish; if either throws,
                        // the old version stays and the next import tries again.
                        SetDictionariesVersion(conn, "tblPU6Param", reportDictionariesVersion);
                    }
                }
            }
        }

        /// <summary>
        /// Any exception, such as a missing table or column or a DBNull value, yields 0. A NULL
        /// result from ExecuteScalar also becomes 0 through Convert.ToInt32.
        /// </summary>
        private static int GetDictionariesVersion(SQLiteConnection conn, string paramTableName)
        {
            // The table name is formatted into the SQL; callers here pass only the two constant
            // names.
            using (SQLiteCommand getDictionariesVersion = new SQLiteCommand(string.Format("select dictionariesVersion from {0}", paramTableName), conn))
            {
                try
                {
                    return Convert.ToInt32(getDictionariesVersion.ExecuteScalar());
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private void SetDictionariesVersion(SQLiteConnection conn, string paramTableName, int dictionariesVersion)
        {
            // There is no WHERE, so every row of the parameter table gets the new version.
            using (var setDictionariesVersion = new SQLiteCommand(string.Format("update {0} set dictionariesVersion = @dictVer", paramTableName), conn))
            {
                setDictionariesVersion.Parameters.AddWithValue("@dictVer", dictionariesVersion);
                setDictionariesVersion.ExecuteNonQuery();
            }
        }

        private static void SetSubCodeToZeroForOKRBProfessionInDictionary()
        {
            // Runs after CopyDictionaries, so it also covers rows just copied into
            // tblVELLABEXProfessionOKRB.
            using (var setSubCodeToZero = new SQLiteCommand("update tblVELLABEXProfessionOKRB set SubCode = 0 where subCode is null", GetConnection()))
            {
                setSubCodeToZero.ExecuteNonQuery();
            }
        }

        private int GetAcceptedOrWithoutReplyReportCountInSource()
        {
            int count = 0;

            // Queries the report file, not the local database.
            using (SQLiteCommand command = new SQLiteCommand("select count(*) from tblVELLABEXReport report LEFT JOIN tblVELLABEXReply reply on report.VELLABEXReportId = reply.VELLABEXReportId where reply.VELLABEXStatus = 5 or reply.VELLABEXStatus is null;", reportsConnection))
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

        private bool ArePayersTheSame()
        {
            var payerDb = new PayerDB();

            var payer = payerDb.GetPayer(int.MinValue);

            var reportsPayerId = GetReportsPayerId();

            var reportsPayerUNP = GetReportsPayerUNP();

            // Both the id and the UNP must match; the UNP is compared as an int.
            return reportsPayerId == payer.PayerId && reportsPayerUNP == payer.UNP;
        }

        private int GetReportsPayerId()
        {
            int payerId;
            using (SQLiteCommand payerIdCmd = new SQLiteCommand(SelectPayerId, reportsConnection))
            {
                // An empty tblPayer makes ExecuteScalar return null, which Convert.ToInt32 turns
                // into 0.
                payerId = Convert.ToInt32(payerIdCmd.ExecuteScalar());
            }

            return payerId;
        }
        private int GetReportsPayerUNP()
        {
            int payerUNP;
            using (SQLiteCommand payerUNPCmd = new SQLiteCommand(SelectPayerUNP, reportsConnection))
            {
                payerUNP = Convert.ToInt32(payerUNPCmd.ExecuteScalar());
            }

            return payerUNP;
        }

        /// <summary>
        /// Reports go first because InsertImportDate selects from the local report table; rows and
        /// replies follow.
        /// </summary>
        private void CopyNewReports(SQLiteConnection conn, SQLiteTransaction tx)
        {
            CopyReports(conn, tx);

            InsertImportDate(conn, tx);

            CopyRows(conn, tx);

            CopyReplies(conn, tx);
        }

        private void CopyReports(SQLiteConnection conn, SQLiteTransaction tx)
        {
            Copy(SelectReportsCmd, conn, tx);
        }

        private static void InsertImportDate(SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var command = new SQLiteCommand(InsertImportDateCmd, conn, tx))
            {
                command.ExecuteNonQuery();
            }
        }

        private void CopyRows(SQLiteConnection conn, SQLiteTransaction tx)
        {
            // For files older than 2.3 an explicit column list is used. The same text drives both
            // the read from the file and the INSERT generated for the local table, so only these
            // columns are copied.
            if (IsReportsVersionBefore_2_3(reportsConnection))
            {
                var SelectRowsCmdVerBefore2_3 =
                    @"SELECT rr.PPSREPORTROWID, rr.ORDERNUM, rr.REASON, rr.OKRBCODE, rr.PAYERSUBDIVISION, rr.SPECIALMARK, rr.ACTIVITYTYPECODE, rr.TARIFF, rr.PPSPROFESSIONID, rr.PROFESSIONID, rr.PROFESSIONDETAILID, rr.PPSREPORTID, rr.PPSPROFESSIONNAME, rr.PPSREPORTNUM, rr.PPSREPORTROWNUM, rr.PAYERID, rr.REASONID, rr.SUBDIVISIONCODE, rr.SUBCODE, rr.SPECIALMARK2, rr.WORKPLACESAMOUNT, rr.BEGINDATE, rr.ENDDATE, rr.ROWTYPE, rr.CANCELDATE, rr.PARENTID, rr.DELETEDBYROW, rr.COMPLEXDOCTORCODE, rr.ISPROFESSIONBYUSE, rr.DELETEDBYREPORTNUM, rr.PAYERSUBDIVISIONID, rr.ISOKRBPROFESSION FROM tblVELLABEXReportRow rr    INNER JOIN tblVELLABEXReply rep ON rr.vellabexReportId = rep.vellabexReportId WHERE 1 = 1 AND rep.vellabexStatus = 5 ORDER BY rr.vellabexReportRowId ";
                Copy(SelectRowsCmdVerBefore2_3, conn, tx);
                return;
            }

            Copy(SelectRowsCmd, conn, tx);
        }

        private bool IsReportsVersionBefore_2_3(SQLiteConnection conn)
        {
            const string selectReportParamCmd = @"SELECT NABIRALKAVERSION FROM tblReportParam";
            // A missing or NULL version counts as "1.0", so it is treated as older than 2.3.
            // Version compares numerically: "2.2" is before 2.3, while "2.10" is not.
            string exportVersion = "1.0";
            using (SQLiteCommand command = new SQLiteCommand(selectReportParamCmd, conn))
            {
                object res = command.ExecuteScalar();
                if (res != null && res != DBNull.Value)
                {
                    exportVersion = res.ToString();
                }
            }

            Version exportVersionObject = new Version(exportVersion);
            Version checkVersionObject = new Version("2.3");
            return exportVersionObject.CompareTo(checkVersionObject) < 0;
        }

        private void CopyReplies(SQLiteConnection conn, SQLiteTransaction tx)
        {
            Copy(SelectRepliesCmd, conn, tx);
        }

        /// <summary>
        /// Runs the same SELECT against the report file and the local database. The local adapter's
        /// command builder derives an INSERT from that SELECT. The whole result set is loaded into
        /// memory at once.
        /// </summary>
        private void Copy(string selectText, SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (var commandFrom = new SQLiteCommand(selectText, reportsConnection))
            using (var commandTo = new SQLiteCommand(selectText, conn, tx))
            using (var adapterFrom = new SQLiteDataAdapter(commandFrom))
            using (var adapterTo = new SQLiteDataAdapter(commandTo))
            using (var builder = new SQLiteCommandBuilder(adapterTo))
            using (var dataSet = new DataSet())
            {
                adapterTo.InsertCommand = builder.GetInsertCommand();

                // With Upsert, newly filled rows stay in the Added state, so Update sends each one
                // through the generated INSERT.
                adapterFrom.FillLoadOption = LoadOption.Upsert;
                adapterFrom.Fill(dataSet);

                adapterTo.Update(dataSet);
            }
        }

        /// <summary>
        /// Closes only the report file connection; the local connection from GetConnection is not
        /// touched.
        /// </summary>
        public void Dispose()
        {
            if (reportsConnection != null)
            {
                reportsConnection.Close();
                reportsConnection.Dispose();
            }
        }
    }
}
