/*
 * Copies whole tables from one SQLite database into another, replacing each target table's rows
 * with the source's. Each public entry point casts both connections to SQLiteConnection and opens
 * one transaction on the target. For every listed table it deletes all target rows and inserts the
 * source rows, commits once after the last table, and on the first failure rolls back and
 * rethrows. There are three copy styles: a data adapter with a generated INSERT built from the
 * target's columns, a hand-built parameterized INSERT that names only the source's columns, and
 * the latter followed by a reset of the autoincrement counter after the commit. Two tables get
 * extra handling chosen by a software version read from a pu6_old.sqlite3 file, resolved against
 * the current directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
    /// <summary>
    /// Implements the overrides on SQLite connections only; any other connection type is refused
    /// with a plain Exception before anything is touched.
    /// </summary>
    public class DictionaryRefresherSqlCeFromSqlCe : DictionaryRefresher
    {
        /// <summary>
        /// Copies all listed tables through UpdateTable inside one target transaction, so the
        /// target ends up with either every table replaced or none. Source reads run outside any
        /// transaction. An empty list commits an empty transaction.
        /// </summary>
        public override void UpdateTables(IEnumerable<String> tableList, IDbConnection sourceConnection, IDbConnection targetConnection)
        {
            SQLiteConnection sqlitesourceConnection = sourceConnection as SQLiteConnection;
            if (sqlitesourceConnection == null)
            {
                throw new Exception("Source Connection must be SQLiteConnection!");
            }
            SQLiteConnection sqlitetargetConnection = targetConnection as SQLiteConnection;
            if (sqlitetargetConnection == null)
            {
                throw new Exception("Target Connection must be SQLiteConnection!");
            }
            // The transaction is passed to every command on the target; a target command without
            // it would fail while the transaction is open.
            using (SQLiteTransaction sqlitetargetTransaction = sqlitetargetConnection.BeginTransaction())
            {
                try
                {
                    foreach (var tableName in tableList)
                    {
                        UpdateTable(tableName, sqlitesourceConnection, sqlitetargetConnection, sqlitetargetTransaction);
                    }
                    sqlitetargetTransaction.Commit();
                }
                catch (Exception)
                {
                    sqlitetargetTransaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Same all-or-nothing flow as UpdateTables, but each table goes through
        /// UpdateTableWithOnlySourceColumns, so the INSERT lists only the columns present in the
        /// source.
        /// </summary>
        public override void UpdateTablesWithOnlySourceColumns(IEnumerable<String> tableList, IDbConnection sourceConnection, IDbConnection targetConnection)
        {
            SQLiteConnection sqlitesourceConnection = sourceConnection as SQLiteConnection;
            if (sqlitesourceConnection == null)
            {
                throw new Exception("Source Connection must be SQLiteConnection!");
            }
            SQLiteConnection sqlitetargetConnection = targetConnection as SQLiteConnection;
            if (sqlitetargetConnection == null)
            {
                throw new Exception("Target Connection must be SQLiteConnection!");
            }
            using (SQLiteTransaction sqlitetargetTransaction = sqlitetargetConnection.BeginTransaction())
            {
                try
                {
                    foreach (var tableName in tableList)
                    {
                        UpdateTableWithOnlySourceColumns(tableName, sqlitesourceConnection, sqlitetargetConnection, sqlitetargetTransaction);
                    }
                    sqlitetargetTransaction.Commit();
                }
                catch (Exception)
                {
                    sqlitetargetTransaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Copies the tables like UpdateTablesWithOnlySourceColumns while collecting each table's
        /// id column, then resets each table's counter after the commit.
        /// </summary>
        public override void UpdateTablesWithAutoIncrementId(IEnumerable<String> tableList, IDbConnection sourceConnection, IDbConnection targetConnection)
        {
            SQLiteConnection sqlitesourceConnection = sourceConnection as SQLiteConnection;
            if (sqlitesourceConnection == null)
            {
                throw new Exception("Source Connection must be SQLiteConnection!");
            }
            SQLiteConnection sqlitetargetConnection = targetConnection as SQLiteConnection;
            if (sqlitetargetConnection == null)
            {
                throw new Exception("Target Connection must be SQLiteConnection!");
            }
            // These two lists are filled in step, one entry per table, so index i of one matches
            // index i of the other in the loop after the commit.
            List<string> autoIncrementColumnNames = new List<string>();
            List<string> sqlcetablenameswithautoincrement = new List<string>();
            using (SQLiteTransaction sqlitetargetTransaction = sqlitetargetConnection.BeginTransaction())
            {
                try
                {
                    foreach (var tableName in tableList)
                    {
                        string columnName;
                        UpdateTableWithAutoIncrementId(tableName, sqlitesourceConnection, sqlitetargetConnection, sqlitetargetTransaction, out columnName);
                        sqlcetablenameswithautoincrement.Add(tableName);
                        autoIncrementColumnNames.Add(columnName);
                    }
                    sqlitetargetTransaction.Commit();
                }
                catch (Exception)
                {
                    sqlitetargetTransaction.Rollback();
                    throw;
                }
            }
            // The loop runs only after a successful commit, because a failure rethrows out of the
            // catch above; each call works on its own connection state, outside the transaction.
            for (int i = 0; i < sqlcetablenameswithautoincrement.Count; i++)
            {
                SetInitialValueForAutoIncrementId(sqlitetargetConnection, sqlcetablenameswithautoincrement[i], autoIncrementColumnNames[i]);
            }
        }
        
        /// <summary>
        /// Replaces one table by delete-then-insert through a SQLiteDataAdapter pair. The builder
        /// derives the INSERT from the target's SELECT *, so every target column is written, and a
        /// column missing from the loaded source row is sent as NULL.
        /// </summary>
        private static void UpdateTable(string tableName, SQLiteConnection sourceConnection, SQLiteConnection targetConnection, SQLiteTransaction targetTransaction)
        {
            //Check Special Cases
            if (tableName.ToUpper() == "TBLPPSREPORTROW" &&
                IsOutdatedVersionWhenComparedTo("3.1"))
            {
                // The report-row table is handled by a fixed column list instead and skips the
                // generic copy entirely.
                PerformCustomCopyingProcess(sourceConnection, targetConnection, targetTransaction);
                return;
            }
            if (tableName.ToUpper() == "TBLPU6PACK" && 
                IsOutdatedVersionWhenComparedTo("4.0"))
            {
                // This branch does not return, so after the source columns are extended the table
                // still goes through the generic copy below.
                PrepareTbPU6PackTable(sourceConnection, targetConnection, targetTransaction);
            }

            //Clear Target Table
            using (SQLiteCommand targetClearCmd = new SQLiteCommand(String.Format("DELETE FROM {0}", tableName), targetConnection, targetTransaction))
            {
                targetClearCmd.ExecuteNonQuery();
            }

            //Copy Table
            string commonText = String.Format("SELECT * FROM {0}", tableName);
            using (SQLiteCommand sourceCmd = new SQLiteCommand(commonText, sourceConnection))
            {
                using (SQLiteCommand targetCmd = new SQLiteCommand(commonText, targetConnection, targetTransaction))
                {
                    using (SQLiteDataAdapter sourceAdapter = new SQLiteDataAdapter(sourceCmd))
                    {
                        using (SQLiteDataAdapter targetAdapter = new SQLiteDataAdapter(targetCmd))
                        {
                            using (SQLiteCommandBuilder builder = new SQLiteCommandBuilder(targetAdapter))
                            {
                                using (DataSet dataset = new DataSet())
                                {
                                    targetAdapter.InsertCommand = builder.GetInsertCommand();
                                    // Upsert leaves the freshly loaded rows marked as added. That
                                    // row state is what lets targetAdapter.Update turn each one
                                    // into an INSERT; rows marked unchanged would be skipped.
                                    sourceAdapter.FillLoadOption = LoadOption.Upsert;
                                    sourceAdapter.Fill(dataset);
                                    // Both adapters use the default table name "Table", so the
                                    // dataset filled from the source maps directly onto the target
                                    // adapter.
                                    targetAdapter.Update(dataset);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the version stored in pu6_old.sqlite3 is lower than the given one. With
        /// no such file it returns false, so neither special case applies. A missing or NULL value
        /// counts as "1.0". For example, a stored "2.9" compared with "4.0" gives true, and a
        /// stored "4.0" compared with "3.1" gives false.
        /// </summary>
        public static bool IsOutdatedVersionWhenComparedTo(string versionToCompareTo)
        {
            const string S_OLDDBFILE = "pu6_old.sqlite3";
            if (!System.IO.File.Exists(S_OLDDBFILE))
            {
                return false;
            }
            const string S_VERSIONEXTRACTQUERY = "SELECT softwareVersion FROM tblPU6Param";
            var currentversion = "1.0";
            // The file is reopened on every call, so each special-case check reads it again.
            using (SQLiteConnection oldconn = new SQLiteConnection(String.Format("Data Source={0}", S_OLDDBFILE)))
            {
                oldconn.Open();
                using (SQLiteCommand oldcmd = new SQLiteCommand(S_VERSIONEXTRACTQUERY, oldconn))
                {
                    var ver = oldcmd.ExecuteScalar();
                    if (ver != null && ver != DBNull.Value)
                    {
                        currentversion = ver.ToString();
                    }
                }
            }

            // System.Version needs at least a major and a minor part. A stored value such as "3"
            // or a non-numeric text throws here, and that aborts the surrounding copy.
            Version curver = new Version(currentversion);
            Version verpointer = new Version(versionToCompareTo);
            return curver.CompareTo(verpointer) < 0; //curver earlier than verpointer
        }

        /// <summary>
        /// Copies the report-row table with an explicit column list. Because the target command
        /// uses the same SELECT, the builder's INSERT leaves out the skipped column as well, and
        /// the target fills it from its own default or NULL.
        /// </summary>
        private static void PerformCustomCopyingProcess(
            SQLiteConnection sourceConnection, 
            SQLiteConnection targetConnection, 
            SQLiteTransaction targetTransaction)
        {
            //Clear Target Table
            using (SQLiteCommand targetClearCmd = 
                   new SQLiteCommand("DELETE FROM TBLPPSREPORTROW", 
                   targetConnection, 
                   targetTransaction))
            {
                targetClearCmd.ExecuteNonQuery();
            }
            //Copy Table - set those columns explicitly because we should skip column PPSREPORTROWCODE
            const string W_COMMONTEXT = "SELECT PPSREPORTROWID, ORDERNUM, REASON, OKRBCODE, " +
                                        "PAYERSUBDIVISION, SPECIALMARK, ACTIVITYTYPECODE, " +
                                        "TARIFF, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, " +
                                        "PPSREPORTID, PPSPROFESSIONNAME, PPSREPORTNUM, PPSREPORTROWNUM, " +
                                        "PAYERID, REASONID, SUBDIVISIONCODE, SUBCODE, SPECIALMARK2, " +
                                        "WORKPLACESAMOUNT, BEGINDATE, ENDDATE, ROWTYPE, CANCELDATE, " +
                                        "PARENTID, DELETEDBYROW, COMPLEXDOCTORCODE, ISPROFESSIONBYUSE, " +
                                        "DELETEDBYREPORTNUM, PAYERSUBDIVISIONID, ISOKRBPROFESSION " +
                                        "FROM TBLPPSREPORTROW";
            using (var sourceCmd = new SQLiteCommand(W_COMMONTEXT, sourceConnection))
            {
                using (var targetCmd = new SQLiteCommand(W_COMMONTEXT, 
                    targetConnection,
                    targetTransaction))
                {
                    using (var sourceAdapter = new SQLiteDataAdapter(sourceCmd))
                    {
                        using (var targetAdapter = new SQLiteDataAdapter(targetCmd))
                        {
                            using (var builder = new SQLiteCommandBuilder(targetAdapter))
                            {
                                using (var dataset = new DataSet())
                                {
                                    targetAdapter.InsertCommand = builder.GetInsertCommand();
                                    sourceAdapter.FillLoadOption = LoadOption.Upsert;
                                    sourceAdapter.Fill(dataset);
                                    targetAdapter.Update(dataset);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the column sets of the source and target pack tables. When the source has fewer
        /// columns, it adds each column found only in the target to the source table, typed
        /// numeric(18,2) NULL. For example, source columns A,B and target columns A,B,C lead to one
        /// ALTER that adds C.
        /// </summary>
        private static void PrepareTbPU6PackTable(
            SQLiteConnection sourceConnection, 
            SQLiteConnection targetConnection, 
            SQLiteTransaction targetTransaction)
        {
            const string QUERY = "SELECT name FROM pragma_table_info('tblPU6Pack')";
            var oldColumns = new List<string>();
            var newColumns = new List<string>();

            using (var cmd = new SQLiteCommand(QUERY, sourceConnection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Names are upper-cased on both sides so that Except matches them
                        // regardless of case.
                        oldColumns.Add(reader.GetString(0).ToUpper());
                    }
                }
            }

            using (var cmd = new SQLiteCommand(QUERY, targetConnection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        newColumns.Add(reader.GetString(0).ToUpper());
                    }
                }
            }

            // Only the count decides whether anything is added. Columns the source has and the
            // target lacks are never removed.
            if (oldColumns.Count < newColumns.Count)
            {
                var newColumnNames = newColumns.Except(oldColumns).ToList();
                foreach (var newColumnName in newColumnNames)
                {
                    // The ALTER runs on the source connection, outside the target transaction, so
                    // a later rollback of the target does not undo it.
                    using (var cmd = new SQLiteCommand("ALTER TABLE [tblPU6Pack] ADD COLUMN " + newColumnName + " numeric(18,2) NULL;", sourceConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
                
        /// <summary>
        /// Replaces one table by inserting each source row with its own parameterized INSERT.
        /// Target columns absent from the source take their defaults. A source column the target
        /// lacks makes the INSERT fail, and the caller then rolls back all tables.
        /// </summary>
        private static void UpdateTableWithOnlySourceColumns(string tableName, 
            SQLiteConnection sourceConnection, 
            SQLiteConnection targetConnection, 
            SQLiteTransaction targetTransaction)
        {
            //Clear Target Table
            using (SQLiteCommand targetClearCmd = new SQLiteCommand(String.Format("DELETE FROM {0}", tableName), targetConnection, targetTransaction))
            {
                targetClearCmd.ExecuteNonQuery();
            }

            //Copy Table
            string sourceScalarQuery = String.Format("SELECT * FROM {0}", tableName);
            using (SQLiteCommand sourceCmd = new SQLiteCommand(sourceScalarQuery, sourceConnection))
            {
                using (SQLiteDataAdapter sourceAdapter = new SQLiteDataAdapter(sourceCmd))
                {
                    using (DataSet dataset = new DataSet())
                    {
                        // The rows are inserted by hand below, not by an adapter Update, so their
                        // row state does not matter here.
                        sourceAdapter.FillLoadOption = LoadOption.PreserveChanges;
                        sourceAdapter.Fill(dataset);
                        var columnNames = new List<string>();
                        var sqlcolumnnames = new List<string>();
                        foreach (DataColumn column in dataset.Tables[0].Columns)
                        {
                            columnNames.Add(column.ColumnName);
                            // The "@" names match the placeholders GetInsertCommandText writes, so
                            // each parameter binds to its column by name.
                            sqlcolumnnames.Add(String.Format("@{0}", column.ColumnName));
                        }
                        string insertText = GetInsertCommandText(columnNames, tableName);
                        foreach (DataRow row in dataset.Tables[0].Rows)
                        {
                            // A new command is built per row so that each one starts with an empty
                            // parameter collection.
                            using (SQLiteCommand targetCmd = new SQLiteCommand(insertText, targetConnection, targetTransaction))
                            {
                                for (int i = 0; i < columnNames.Count; i++)
                                {
                                    targetCmd.Parameters.AddWithValue(sqlcolumnnames[i], row[columnNames[i]]);
                                }
                                targetCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one table like UpdateTableWithOnlySourceColumns and reports its first column as
        /// the id column for the later counter reset.
        /// </summary>
        private static void UpdateTableWithAutoIncrementId(string tableName, SQLiteConnection sourceConnection, SQLiteConnection targetConnection, SQLiteTransaction targetTransaction, out string autoIncrementColumnName)
        {
            // SQLite takes explicit values for an INTEGER PRIMARY KEY column as they are, so the id
            // values are inserted below with no switch around them.

            //Clear Target Table
            using (SQLiteCommand targetClearCmd = new SQLiteCommand(String.Format("DELETE FROM {0}", tableName), targetConnection, targetTransaction))
            {
                targetClearCmd.ExecuteNonQuery();
            }

            //Copy Table
            string sourceScalarQuery = String.Format("SELECT * FROM {0}", tableName);
            using (SQLiteCommand sourceCmd = new SQLiteCommand(sourceScalarQuery, sourceConnection))
            {
                using (SQLiteDataAdapter sourceAdapter = new SQLiteDataAdapter(sourceCmd))
                {
                    using (DataSet dataset = new DataSet())
                    {
                        sourceAdapter.FillLoadOption = LoadOption.PreserveChanges;
                        sourceAdapter.Fill(dataset);
                        var columnNames = new List<string>();
                        var sqlcolumnnames = new List<string>();
                        // The first column of SELECT * is taken as the id column, whatever its
                        // name or type. Tables are expected to declare their key first.
                        autoIncrementColumnName = dataset.Tables[0].Columns[0].ColumnName;
                        foreach (DataColumn column in dataset.Tables[0].Columns)
                        {
                            columnNames.Add(column.ColumnName);
                            sqlcolumnnames.Add(String.Format("@{0}", column.ColumnName));
                        }
                        string insertText = GetInsertCommandText(columnNames, tableName);
                        foreach (DataRow row in dataset.Tables[0].Rows)
                        {
                            using (SQLiteCommand targetCmd = new SQLiteCommand(insertText, targetConnection, targetTransaction))
                            {
                                for (int i = 0; i < columnNames.Count; i++)
                                {
                                    targetCmd.Parameters.AddWithValue(sqlcolumnnames[i], row[columnNames[i]]);
                                }
                                targetCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Reads the highest id in the table and writes it as the table's sqlite_sequence counter,
        /// so the next automatically numbered row continues past the copied ids.
        /// </summary>
        private static void SetInitialValueForAutoIncrementId(SQLiteConnection connection, string tableName, string autoIncrementColumnName)
        {
            long lastIdentityValue = 1;
            using (SQLiteCommand maxIdCommand = new SQLiteCommand(String.Format("select max({0}) from {1}", autoIncrementColumnName, tableName), connection))
            {
                using (var reader = maxIdCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // An empty table gives NULL from max(), which becomes 1, so a counter set
                        // below restarts at 2. For example, if max is 57, the counter is set to
                        // 57 and the next row gets 58.
                        lastIdentityValue = reader.IsDBNull(0) ? 1 : reader.GetInt64(0);
                    }
                }
            }
            // The connection is closed and reopened before the counter is set. Any uncommitted
            // work on it would be lost here, which is why callers run this only after the commit.
            connection.Close();
            connection.Open();

            // A plain INTEGER PRIMARY KEY table numbers a new row past its highest id by itself.
            // An AUTOINCREMENT table keeps its counter in sqlite_sequence, which SQLite creates
            // with the first such table of the database, so the counter is set only where it is.
            using (SQLiteCommand sequenceCommand = new SQLiteCommand("SELECT count(*) FROM sqlite_master WHERE name = 'sqlite_sequence'", connection))
            {
                // The sequence table is checked first because querying sqlite_sequence in a
                // database that lacks it would fail.
                if (Convert.ToInt64(sequenceCommand.ExecuteScalar()) > 0)
                {
                    // NOCASE matches the table name however the caller cased it. A table with no
                    // row in sqlite_sequence is left unchanged, since the UPDATE then affects
                    // nothing.
                    sequenceCommand.CommandText = "UPDATE sqlite_sequence SET seq = @seq WHERE name = @name COLLATE NOCASE";
                    sequenceCommand.Parameters.AddWithValue("@seq", lastIdentityValue);
                    sequenceCommand.Parameters.AddWithValue("@name", tableName);
                    sequenceCommand.ExecuteNonQuery();
                }
            }
        }

        private static string GetInsertCommandText(List<string> columnNames, string tableName)
        {
            StringBuilder commandText = new StringBuilder(String.Format("INSERT INTO {0} (", tableName));
            foreach (string columnName in columnNames)
            {
                commandText.Append(columnName);
                commandText.Append(",");
            }
            commandText.Remove(commandText.Length - 1, 1);
            commandText.Append(") VALUES (");
            foreach (string columnName in columnNames)
            {
                commandText.Append("@");
                commandText.Append(columnName);
                commandText.Append(",");
            }
            commandText.Remove(commandText.Length - 1, 1);
            commandText.Append(");");
            return commandText.ToString();
        }
    }
}
