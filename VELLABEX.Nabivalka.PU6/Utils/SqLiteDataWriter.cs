/*
 * Copies protobuf data files into the SQLite database pu6.sqlite3 in one transaction.
 * WriteDataToSqlite opens the connection and runs five group loaders in a fixed order. Each loader
 * reads a list of records through ProtobufHelper.ReadDataFromFile, empties the target table with
 * the shared command, and inserts the records one by one through a per-table writer that binds
 * positional parameters. After their inserts, some groups run SQL updates over whole tables: zero
 * doctor codes become null, missing subcodes become 0, tariffs are rounded and the OKRB flag is
 * recomputed. The data is committed only when every group succeeds, and the connection is disposed
 * in all cases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Protobuf;
using VELLABEX.Domain.Protobuf.ProtoModel;

namespace VELLABEX.Nabivalka.PU6.Utils {
    public class SqLiteDataWriter {
        /// <summary>
        /// The connection is created with the instance and is not recreated anywhere, so it serves
        /// a single WriteDataToSqlite call. The relative Data Source is resolved against the
        /// process working directory, so the database file found depends on where the program is
        /// started.
        /// </summary>
        private readonly SQLiteConnection _dbConnection = new SQLiteConnection("Data Source=pu6.sqlite3;Version=3;");

        /// <summary>
        /// Runs the whole load: it opens the connection, sets the journal mode and wraps all five
        /// groups in one transaction. Either every table reflects the new files or, on any
        /// exception, the deletes and inserts already made are rolled back together.
        /// </summary>
        public void WriteDataToSqlite() {
            try {
                // открытие соединения
                _dbConnection.Open();
                // This command is reused by every ClearTable call, which overwrites its
                // CommandText each time. The journal-mode text set below is therefore replaced by
                // the first delete.
                var dbCommand = _dbConnection.CreateCommand();
                dbCommand.CommandType = CommandType.Text;
                // This runs before BeginTransaction, so the journal setting is applied outside the
                // transaction. DELETE mode uses a rollback journal file that is removed when each
                // transaction ends.
                dbCommand.CommandText = "PRAGMA journal_mode = DELETE;";
                dbCommand.ExecuteNonQuery();
            
                // SQLite transactions belong to the connection. The insert and update commands
                // built later without a reference to tr still run inside this transaction.
                using(var tr = _dbConnection.BeginTransaction()) {
                    // The order of these calls matters. WriteReportsData fills
                    // tblVELLABEXReportAddition from the tblVELLABEXReport rows loaded just before it, and
                    // each group normalizes its own tables only after all of its inserts.
                    WritePayerData(dbCommand);
                    WriteAVGSalaryData(dbCommand);
                    WriteReportsData(dbCommand);
                    WritePU6Data(dbCommand);
                    WritePersonData(dbCommand);
                    // Commit is reached only if all five groups return normally. If any of them
                    // throws, leaving the using block disposes the uncommitted transaction and
                    // rolls it back, which also restores the rows removed by ClearTable.
                    tr.Commit();
                }
            }
            catch(Exception ex) {
                // Callers receive a plain Exception that carries only the message of the original
                // failure. The original exception type and inner exception are not passed on.
                throw new Exception(ex.Message);
            } finally {
                // This runs after success and after failure alike. By this point the transaction
                // has already been committed or rolled back by its using block.
                _dbConnection.Dispose();
            }
        }

        /// <summary>
        /// Every group follows the same pattern: read the file, delete the table's rows, then
        /// insert. The read comes before the delete, so a read that throws leaves this table's
        /// existing rows untouched.
        /// </summary>
        private void WritePayerData(SQLiteCommand cmd) {
            var payerData = ProtobufHelper.ReadDataFromFile<TBLPAYER>(false);
            ClearTable(cmd, "tblPayer");
            WriteTblPayer(payerData);
            // Setting the local to null only drops this method's reference to the list. It has no
            // effect on the database.
            payerData = null;
        }

        /// <summary>
        /// Loads tblAverageSalary with Year, Month and Value triples, using the same read, clear
        /// and write pattern.
        /// </summary>
        private void WriteAVGSalaryData(SQLiteCommand cmd) {
            var avgSalaryData = ProtobufHelper.ReadDataFromFile<TBLAVERAGESALARY>(false);
            ClearTable(cmd, "tblAverageSalary");
            WriteTblAvgSalary(avgSalaryData);
            avgSalaryData = null;
        }

        /// <summary>
        /// Loads four report tables in turn. It then builds tblVELLABEXReportAddition from the
        /// loaded reports and normalizes tblVELLABEXReportRow. All of these steps run inside the
        /// caller's transaction.
        /// </summary>
        private void WriteReportsData(SQLiteCommand cmd) {
            var vellabexReportRowData = ProtobufHelper.ReadDataFromFile<TBLPPSREPORTROW>(false);
            ClearTable(cmd, "tblVELLABEXReportRow");
            WriteTblVELLABEXReportRow(vellabexReportRowData);
            vellabexReportRowData = null;

            var vellabexReportData = ProtobufHelper.ReadDataFromFile<TBLPPSREPORT>(false);
            ClearTable(cmd, "tblVELLABEXReport");
            WriteTblVELLABEXReport(vellabexReportData);
            vellabexReportData = null;

            var vellabexReplyData = ProtobufHelper.ReadDataFromFile<TblVELLABEXReply>(false);
            ClearTable(cmd, "tblVELLABEXReply");
            WriteTblVELLABEXReply(vellabexReplyData);
            vellabexReplyData = null;

            var vellabexReplyMessageData = ProtobufHelper.ReadDataFromFile<TBLPPSREPLYMESSAGE>(false);
            ClearTable(cmd, "tblVELLABEXReplyMessage");
            WriteTblVELLABEXReplyMessage(vellabexReplyMessageData);
            vellabexReplyMessageData = null;

            //Генерация данных для tblVELLABEXReportAddition
            ClearTable(cmd, "tblVELLABEXReportAddition");
            // This must run after tblVELLABEXReport is filled, since it reads the report ids from that
            // table. tblVELLABEXReportAddition was cleared just before, so each loaded report gets
            // exactly one addition row.
            InsertImportDateForReports();
            // This runs after the report-row inserts so that it catches every row just loaded.
            // Only rows whose code equals 0 change, and other codes stay as inserted.
            UpdateComplexDoctorCodeForReportRows();
            // A row with a profession id but no subcode gets subcode 0. Rows without a profession
            // id keep a null subcode.
            UpdateOkrbProfessionSubCodeForReportRows();
            // Tariffs are inserted unrounded and are rounded here to one decimal place over the
            // whole table, after all report rows are present.
            RoundTariffs("tblVELLABEXReportRow");
        }

        private void WritePU6Data(SQLiteCommand cmd) {
            // This blanks five settings columns in every tblPU6Param row without deleting any
            // rows. Because it runs inside the transaction, a later failure restores the old
            // values.
            ClearPU6Params();
            
            var pu6packData = ProtobufHelper.ReadDataFromFile<TBLPU6PACK>(false);
            ClearTable(cmd, "tblPU6Pack");
            WriteTblPU6Pack(pu6packData);
            pu6packData = null;

            var asurPaidData = ProtobufHelper.ReadDataFromFile<TBLASURPAID>(false);
            ClearTable(cmd, "tblASURPaid");
            WriteTblASURPaid(asurPaidData);
            asurPaidData = null;

            var pu6Data = ProtobufHelper.ReadDataFromFile<tblPU6>(false);
            ClearTable(cmd, "tblPU6");
            WriteTblPU6(pu6Data);
            pu6Data = null;

            // The second read of tblPU6 records, made with the flag set to true, is appended with
            // no ClearTable call. As a result, tblPU6 holds both sets after this step. Activity
            // periods and contributions below follow the same two-read pattern.
            var pu6DataOkrb = ProtobufHelper.ReadDataFromFile<tblPU6>(true);
            WriteTblPU6(pu6DataOkrb);
            pu6DataOkrb = null;

            var activityPeriodData = ProtobufHelper.ReadDataFromFile<TBLPU6ACTIVITYPERIOD>(false);
            ClearTable(cmd, "tblPU6ActivityPeriod");
            WriteTblActivityPeriod(activityPeriodData);
            activityPeriodData = null;

            // Appended to the rows inserted just above; tblPU6ActivityPeriod is cleared only once,
            // before the first read.
            var activityPeriodOkrbData = ProtobufHelper.ReadDataFromFile<TBLPU6ACTIVITYPERIOD>(true);
            WriteTblActivityPeriod(activityPeriodOkrbData);
            activityPeriodOkrbData = null;

            var contribData = ProtobufHelper.ReadDataFromFile<TBLPU6CONTRIBUTION>(false);
            ClearTable(cmd, "tblPU6Contribution");
            WriteTblContribution(contribData);
            contribData = null;

            // Appended after the first contribution load; both sets are later rounded together by
            // RoundTariffs.
            var contribOkrbData = ProtobufHelper.ReadDataFromFile<TBLPU6CONTRIBUTION>(true);
            WriteTblContribution(contribOkrbData);
            contribOkrbData = null;

            // The ISOKRB values inserted from the files are overwritten here from vellabexProfessionId.
            // This must stay after both tblPU6 loads so the appended rows are included too.
            UpdateIsOkrbFlagInPU6();
            // Only tblPU6 and tblPU6Contribution are rounded here. Activity periods have no tariff
            // column in their insert, so they are left as inserted.
            RoundTariffs("tblPU6");
            RoundTariffs("tblPU6Contribution");
        }

        /// <summary>
        /// Single-table group. SQLite matches table names without regard to case, so the upper-case
        /// TBLPU6Person refers to the same table as any other spelling.
        /// </summary>
        private void WritePersonData(SQLiteCommand cmd) {
            var pu6PersonData = ProtobufHelper.ReadDataFromFile<TBLPU6PERSON>(false);
            ClearTable(cmd, "TBLPU6Person");
            WriteTblPU6Person(pu6PersonData);
            pu6PersonData = null;
        }

        /// <summary>
        /// All writers share one shape. A single command with "?" placeholders is reused for every
        /// record, and its parameters are cleared and re-added each time. The placeholders are
        /// matched by position, so the Add calls must follow the column list exactly, one for one.
        /// An empty list inserts nothing and leaves the table empty after its clear.
        /// </summary>
        private void WriteTblPayer(List<TBLPAYER> payerData) {
            var cmd = new SQLiteCommand(
                "insert into tblPayer (payerId, unp, cShortName, FSZNREGDATE, CREGDATE, DONOTCHECKREGANDLIQDATES, LiqSolutionDate, CPAYERSTATECODE)" +
                " VALUES (?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPAYER row in payerData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                // The UNP value is bound as Int32, so it is stored as an integer.
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.UNP));
                cmd.Parameters.Add(CreateParam(DbType.String, row.cShortName));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.FSZNRegDate));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.cRegDate));
                // Flags and state codes are bound as Byte.
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.DoNotCheckRegAndLiqDates));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.LiqSolutionDate));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.cPayerStateCode));
                cmd.ExecuteNonQuery();
            }
        }

        private void WriteTblAvgSalary(List<TBLAVERAGESALARY> avgSalaryData) {
            var cmd = new SQLiteCommand(
                "insert into tblAverageSalary (Year, Month, Value) " +
                "VALUES (?,?,?)", _dbConnection);
            // One row is inserted per record, and there is no check for repeated Year/Month pairs,
            // so duplicates in the file are inserted as they are.
            foreach(TBLAVERAGESALARY row in avgSalaryData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.Year));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.Month));
                // Monetary values are bound with DbType.Currency, as the other sum columns in this
                // class are.
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Value));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts report headers. InsertImportDateForReports later reads these rows back to create
        /// one addition row per report.
        /// </summary>
        private void WriteTblVELLABEXReport(List<TBLPPSREPORT> vellabexReportData) {
            var cmd = new SQLiteCommand(
                "insert into tblVELLABEXReport (PPSREPORTID," +
                                         " PAYERID," +
                                         " PPSREPORTFORMDATE," +
                                         " FILENUM," +
                                         " PPSPAYERREPORTFILEID," +
                                         " REPORTTYPE," +
                                         " XMLVERSION," +
                                         " PAYERDOCNUM," +
                                         " STARTDATE," +
                                         " PPSREPORTNUM," +
                                         " ISCLOSED," +
                                         " PAYERDOCTYPEID," +
                                         " PAYERDOCDATE," +
                                         " PPSREPORTUNLOADDATE)" +
                " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPPSREPORT row in vellabexReportData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReportId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.VELLABEXReportFormDate));
                cmd.Parameters.Add(CreateParam(DbType.String, row.FileNum));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXPayerReportFileId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.ReportType));
                cmd.Parameters.Add(CreateParam(DbType.String, row.XmlVersion));
                cmd.Parameters.Add(CreateParam(DbType.String, row.PayerDocNum));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.StartDate));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReportNum));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.IsClosed));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerDocTypeId));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.PayerDocDate));
                // The unload date is bound as DateTime, while the other report dates in this
                // insert are bound as Date.
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.VELLABEXReportUnloadDate));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Report rows are inserted before their report headers within WriteReportsData. The
        /// cleanup updates for these rows run only after all report tables are loaded.
        /// </summary>
        private void WriteTblVELLABEXReportRow(List<TBLPPSREPORTROW> vellabexReportRowData) {
            var cmd = new SQLiteCommand(
                "insert into tblVELLABEXReportRow (PPSREPORTROWID," +
                                            " ORDERNUM," +
                                            " REASON," +
                                            " OKRBCODE," +
                                            " PAYERSUBDIVISION," +
                                            " SPECIALMARK," +
                                            " ACTIVITYTYPECODE," +
                                            " tariff," +
                                            " PPSPROFESSIONID," +
                                            " PROFESSIONID," +
                                            " PROFESSIONDETAILID," +
                                            " PPSREPORTID," +
                                            " PPSPROFESSIONNAME," +
                                            " PPSREPORTNUM," +
                                            " PPSREPORTROWNUM," +
                                            " PAYERID," +
                                            " REASONID," +
                                            " SUBDIVISIONCODE," +
                                            " SUBCODE," +
                                            " SPECIALMARK2," +
                                            " WORKPLACESAMOUNT," +
                                            " BEGINDATE," +
                                            " ENDDATE," +
                                            " ROWTYPE," +
                                            " CANCELDATE," +
                                            " PARENTID," +
                                            " DELETEDBYROW," +
                                            " COMPLEXDOCTORCODE," +
                                            " isProfessionByUse," +
                                            " DeletedByReportNum," +
                                            " payerSubdivisionId," +
                                            " isOKRBProfession," +
                                            " CertificationOrderDate," +
                                            " CertificationOrderNum)" +
                " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPPSREPORTROW row in vellabexReportRowData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReportRowId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.OrderNum));
                cmd.Parameters.Add(CreateParam(DbType.String, row.Reason));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.OKRBCode));
                cmd.Parameters.Add(CreateParam(DbType.String, row.PayerSubDivision));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark));
                cmd.Parameters.Add(CreateParam(DbType.String, row.ActivityTypeCode));
                // Stored unrounded here; RoundTariffs in WriteReportsData cuts it to one decimal
                // afterwards.
                cmd.Parameters.Add(CreateParam(DbType.Decimal, row.Tariff));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionDetailId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReportId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.VELLABEXProfessionName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.VELLABEXReportNum));
                cmd.Parameters.Add(CreateParam(DbType.String, row.VELLABEXReportRowNum));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ReasonId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SubDivisionCode));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.SubCode));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark2));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.WorkPlacesAmount));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.BeginDate));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.EndDate));
                cmd.Parameters.Add(CreateParam(DbType.String, row.RowType));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.CancelDate));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ParentId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.DeletedByRow));
                // Bound as a string; UpdateComplexDoctorCodeForReportRows later replaces stored
                // zeros with null.
                cmd.Parameters.Add(CreateParam(DbType.String, row.ComplexDoctorCode));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.IsProfessionByUse));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.DeletedByReportNum));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerSubDivisionId));
                // Unlike the integer-typed OKRB flags in the PU6 tables, this flag is bound as
                // Boolean.
                cmd.Parameters.Add(CreateParam(DbType.Boolean, row.IsOKRBProfession));
                cmd.Parameters.Add(CreateParam(DbType.Date, row.CertificationOrderDate));
                cmd.Parameters.Add(CreateParam(DbType.String, row.CertificationOrderNum));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts reply headers linked to reports by report id; the reply messages below refer to
        /// them by reply id.
        /// </summary>
        private void WriteTblVELLABEXReply(List<TblVELLABEXReply> vellabexReplyData) {
            var cmd = new SQLiteCommand("insert into tblVELLABEXReply (PPSREPLYID, PPSREPORTID, PPSSTATUS, PAYERID, FORMDATE) " +
                                        "VALUES (?,?,?,?,?)", _dbConnection);
            foreach(TblVELLABEXReply row in vellabexReplyData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReplyId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReportId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXStatus));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.FormDate));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Messages are keyed by reply id and row id. No uniqueness is enforced here, so every
        /// record becomes one row.
        /// </summary>
        private void WriteTblVELLABEXReplyMessage(List<TBLPPSREPLYMESSAGE> vellabexReplyMessageData) {
            var cmd = new SQLiteCommand("insert into tblVELLABEXReplyMessage (PPSREPLYID, PPSROWID, MESSAGE) " +
                                        "VALUES (?,?,?)", _dbConnection);
            foreach(TBLPPSREPLYMESSAGE row in vellabexReplyMessageData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXReplyId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXRowId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.Message));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Loads pack headers. The IDs are bound as Int64 and the monetary totals as Currency.
        /// </summary>
        private void WriteTblPU6Pack(List<TBLPU6PACK> pu6PackData) {
            var cmd = new SQLiteCommand(
                "insert into tblPU6Pack (PU6PACKID, PACKNUM, PAYERID, UNN, PAYERNAME, PU6TYPE, YEAR, QUARTER, PaymentSum, ContributionSum, " +
                                        "Contribution, PU6COUNT, ISECP, PORTALQUERYID, IMPDATE, CREATIONDATE, PAYEDYEAR, ASURPaidMonth1, ASURPaidMonth2, ASURPaidMonth3)" +
                " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPU6PACK row in pu6PackData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6PackId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PackNum));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.UNN));
                cmd.Parameters.Add(CreateParam(DbType.String, row.PayerName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.PU6Type));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.Year));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.Quarter));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.PaymentSum));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ContributionSum));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Contribution));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PU6Count));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.IsECP));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PortalQueryId));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.ImpDate));
                // The record's CreationTime is written into the CREATIONDATE column.
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.CreationTime));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.PayedYear));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ASURPaidMonth1));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ASURPaidMonth2));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ASURPaidMonth3));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Loads the paid amounts per year and quarter, with three monthly values each.
        /// </summary>
        private void WriteTblASURPaid(List<TBLASURPAID> asurPaidData) {
            var cmd = new SQLiteCommand(
                "insert into tblASURPaid (Id, Year, Quarter, PAYEDYEAR, Month1, Month2, Month3, EditDate)" +
                " VALUES (?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLASURPAID row in asurPaidData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.Id));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.Year));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.Quarter));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.PayedYear));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Month1));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Month2));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Month3));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.EditDate));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Called twice in WritePU6Data, once after clearing and once to append, so it must not
        /// clear the table itself.
        /// </summary>
        private void WriteTblPU6(List<tblPU6> pu6Data) {
            var cmd = new SQLiteCommand(
                "insert into tblPU6 (PU6ID, PU6PACKID,PUPID,PU6TYPE,PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR,QUARTER,TARIFF,PaymentSum,ContributionSum,Contribution,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT,FILLDATE,PHONE,ACTIVITYTYPECODE,PPSPROFESSIONID,PROFESSIONID,PROFESSIONDETAILID,COMPLEXDOCTORCODE,IMPDATE,ISCANCEL,DOP,SPECIALMARK1,SPECIALMARK2,PROFESSIONCODE,PROFESSIONSUBCODE,ISOKRB)" +
                " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(tblPU6 row in pu6Data) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6Id));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6PackId));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.Pupid));
                cmd.Parameters.Add(CreateParam(DbType.String, row.PU6Type));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.EnsuranceNum));
                cmd.Parameters.Add(CreateParam(DbType.String, row.LName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.FName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.MName));
                // Year, quarter and counts are bound as Int16 here, while other tables bind Year
                // as Int32.
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.Year));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.Quarter));
                cmd.Parameters.Add(CreateParam(DbType.Decimal, row.Tariff));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.PaymentSum));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ContributionSum));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.Contribution));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.ActivityPeriodCount));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.ContributionCount));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.FillDate));
                cmd.Parameters.Add(CreateParam(DbType.String, row.Phone));
                cmd.Parameters.Add(CreateParam(DbType.String, row.ActivityTypeCode));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionDetailId));
                // COMPLEXDOCTORCODE is an integer in tblPU6 but a string in tblVELLABEXReportRow. The
                // null-for-zero rule is applied only to tblVELLABEXReportRow.
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ComplexDoctorCode));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.ImpDate));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.IsCancel));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.DOP));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark1));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark2));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionCode));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionSubCode));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.IsOKRB));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Like WriteTblPU6, this is called twice for one clear. The ISOKRB value inserted here is
        /// kept, because UpdateIsOkrbFlagInPU6 updates only tblPU6.
        /// </summary>
        private void WriteTblActivityPeriod(List<TBLPU6ACTIVITYPERIOD> actPeriodData) {
            var cmd = new SQLiteCommand(
                "insert into tblPU6ActivityPeriod (PU6AID, PU6ID, PUPID, PAYERID, DETEFROM, DATETO, ACTIVITYTYPECODE, PROFESSIONCODETEXT, PROFESSIONCODE, PROFESSIONSUBCODE, " +
                                                  "PROFESSIONDETAILCODE, COMPLEXDOCTORCODE, ISOKRB, SPECIALMARK1, SPECIALMARK2, EXTRA1, EXTRA2, PPSPROFESSIONID, PROFESSIONID, "
                                                  +
                                                  "PROFESSIONDETAILID, ISCANCEL)" +
                " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPU6ACTIVITYPERIOD row in actPeriodData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6AId));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6Id));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.Pupid));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.DateFrom));
                cmd.Parameters.Add(CreateParam(DbType.DateTime, row.DateTo));
                cmd.Parameters.Add(CreateParam(DbType.String, row.ActivityTypeCode));
                cmd.Parameters.Add(CreateParam(DbType.String, row.ProfessionCodeText));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionCode));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionSubCode));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.ProfessionDetailCode));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ComplexDoctorCode));
                cmd.Parameters.Add(CreateParam(DbType.Byte, row.IsOKRB));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark1));
                cmd.Parameters.Add(CreateParam(DbType.String, row.SpecialMark2));
                cmd.Parameters.Add(CreateParam(DbType.String, row.Extra1));
                cmd.Parameters.Add(CreateParam(DbType.String, row.Extra2));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.VELLABEXProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionId));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.ProfessionDetailId));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.IsCancel));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Called twice per load. The tariff is bound as Decimal and rounded after both loads by
        /// RoundTariffs("tblPU6Contribution").
        /// </summary>
        private void WriteTblContribution(List<TBLPU6CONTRIBUTION> contribData) {
            var cmd = new SQLiteCommand(
                "insert into tblPU6Contribution (PU6CID, PU6ID, PUPID, PAYERID, YEAR, MONTH, PaymentSum, ContributionSum, TARIFF)" +
                " VALUES (?,?,?,?,?,?,?,?,?)", _dbConnection);
            foreach(TBLPU6CONTRIBUTION row in contribData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6CId));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PU6Id));
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PUPID));
                cmd.Parameters.Add(CreateParam(DbType.Int32, row.PayerId));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.Year));
                cmd.Parameters.Add(CreateParam(DbType.Int16, row.Month));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.PaymentSum));
                cmd.Parameters.Add(CreateParam(DbType.Currency, row.ContributionSum));
                cmd.Parameters.Add(CreateParam(DbType.Decimal, row.Tariff));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts person records keyed by the Int64 PersonId, one row per record.
        /// </summary>
        private void WriteTblPU6Person(List<TBLPU6PERSON> personData) {
            var cmd = new SQLiteCommand("insert into TBLPU6Person (PersonId, EnsuranceNum, lName, fName, mName) VALUES (?,?,?,?,?)", _dbConnection);
            foreach(TBLPU6PERSON row in personData) {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(CreateParam(DbType.Int64, row.PersonId));
                cmd.Parameters.Add(CreateParam(DbType.String, row.EnsuranceNum));
                cmd.Parameters.Add(CreateParam(DbType.String, row.LName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.FName));
                cmd.Parameters.Add(CreateParam(DbType.String, row.MName));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds one tblVELLABEXReportAddition row for each report now in tblVELLABEXReport, all
        /// stamped with the same import date.
        /// </summary>
        private void InsertImportDateForReports() {
            // The date is built from today's local year, month and day, so the time part is
            // midnight. It is computed once, so every row in this run shares it.
            DateTime dateNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            List<long> reportIdList = new List<long>();
            // All ids are collected, and the reader is closed, before any insert runs, so reading
            // and writing do not overlap on the connection.
            using(var selectCmd = new SQLiteCommand("select VELLABEXReportId from tblVELLABEXReport", _dbConnection)) {
                using(SQLiteDataReader reader = selectCmd.ExecuteReader()) {
                    while(reader.Read()) {
                        // The id is read as a decimal and cast to long, so a stored 42 is read as
                        // 42m and becomes 42L. Any fractional part would be dropped by the cast.
                        reportIdList.Add((long) reader.GetDecimal(0));
                    }
                }
            }
            foreach(long reportId in reportIdList) {
                // A new command is built for each report. There is one insert per id, so duplicate
                // ids in tblVELLABEXReport would give duplicate addition rows.
                using(var insertCmd = new SQLiteCommand("insert into tblVELLABEXReportAddition (VELLABEXReportId, ImportDate) values (?, ?)", _dbConnection)) {
                    insertCmd.Parameters.Add(CreateParam(DbType.Int32, reportId));
                    insertCmd.Parameters.Add(CreateParam(DbType.DateTime, dateNow));
                    insertCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Turns code 0 into null across tblVELLABEXReportRow, so a later reader sees no code
        /// rather than a zero code.
        /// </summary>
        private void UpdateComplexDoctorCodeForReportRows() {
            var cmd = _dbConnection.CreateCommand();
            cmd.CommandText = "update tblVELLABEXReportRow set ComplexDoctorCode = null where ComplexDoctorCode = 0;";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Touches only rows that have a profession id. For example, a row with professionId 7 and
        /// a null subCode ends with subCode 0.
        /// </summary>
        private void UpdateOkrbProfessionSubCodeForReportRows() {
            var cmd = _dbConnection.CreateCommand();
            cmd.CommandText = "update tblVELLABEXReportRow set SubCode = 0 where professionId is not null and subCode is null;";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The table name is placed directly into the SQL text, so callers pass fixed table names
        /// only. SQLite's round keeps one decimal, so 12.36 becomes 12.4, and it updates every row
        /// in the table.
        /// </summary>
        private void RoundTariffs(string destTable) {
            var cmd = _dbConnection.CreateCommand();
            cmd.CommandText = String.Format("update {0} set tariff = round(tariff, 1);", destTable);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Replaces the shared command's text each time. A delete with no where clause removes
        /// every row but keeps the table and its columns.
        /// </summary>
        private void ClearTable(SQLiteCommand cmd, string tblName) {
            cmd.CommandText = String.Format("delete from {0};", tblName);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The two updates together cover every row. A row with no VELLABEX profession id is marked as
        /// OKRB (1), and any other row gets 0. Their order does not matter, since the conditions do
        /// not overlap.
        /// </summary>
        private void UpdateIsOkrbFlagInPU6() {
            // One command object runs both statements; only its CommandText is swapped between the
            // two executions.
            var cmd = _dbConnection.CreateCommand();
            cmd.CommandText = "update tblPU6 set isOkrb = 1 where vellabexProfessionId is null;";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "update tblPU6 set isOkrb = 0 where vellabexProfessionId is not null;";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs first in WritePU6Data. The columns listed here are set to null in every row, and
        /// the row count stays the same.
        /// </summary>
        private void ClearPU6Params() {
            var cmd = _dbConnection.CreateCommand();
            cmd.CommandText = "update tblPU6Param set Phone = null, DefaultPU6Type = null, DefaultYear = null, DefaultQuarter = null, ChiefFIO = null;";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates an unnamed parameter of the given DbType, which the "?" placeholders bind by
        /// position. The value is stored exactly as passed, with no conversion in this method.
        /// </summary>
        private SQLiteParameter CreateParam(DbType inputType, object inValue) {
            var p = new SQLiteParameter(inputType);
            p.Value = inValue;
            return p;
        }
    }
}
