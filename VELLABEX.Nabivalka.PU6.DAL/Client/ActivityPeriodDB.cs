/*
 * Reads and writes the activity-period rows of PU6 forms in a SQLite table, one row per
 * ActivityPeriodDTO. GetActivityPeriods runs the select for one form and turns each row into a DTO
 * through ParseReader, which reads columns by ordinal. SaveActivityPeriod takes the next id from
 * the table's maximum and passes the DTO to InsertActivityPeriod. The write methods run on a
 * connection and transaction supplied by the caller, and none of them commits or rolls back.
 * Values that BaseDTO.IsNullValue reports as null markers are written as database NULL, and
 * ParseReader turns NULL back into GetNullValue markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using System.Data.SQLite;
using System.Data.Common;
using System.Data;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Data access for the activity periods of a PU6 form, stored in tblPU6ActivityPeriod and keyed
    /// by PU6AId.
    /// </summary>
    public class ActivityPeriodDB : BaseDB
    {
        /// <summary>
        /// The column order here fixes the ordinals ParseReader reads by index, so reordering or
        /// inserting a column shifts every later field. PAYERID at ordinal 3 is selected but never
        /// read back.
        /// </summary>
        public static string selectByPU6Id = @"SELECT PU6AID, PU6ID, PUPID, PAYERID, DETEFROM, DATETO, 
            ACTIVITYTYPECODE, PROFESSIONCODETEXT, PROFESSIONCODE, PROFESSIONSUBCODE, PROFESSIONDETAILCODE, COMPLEXDOCTORCODE, 
            ISOKRB, SPECIALMARK1, SPECIALMARK2, EXTRA1, EXTRA2, 
            PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID
            FROM  TBLPU6ActivityPeriod where PU6Id = @pu6Id";

        /// <summary>
        /// The spelling DETEFROM is the column name used throughout these statements and must stay
        /// as it is.
        /// </summary>
        public static string insertActivityPeriod = @"INSERT into tblPU6ActivityPeriod
            (PU6AID, PU6ID, PUPID, PAYERID, DETEFROM, DATETO, 
            ACTIVITYTYPECODE, PROFESSIONCODETEXT, PROFESSIONCODE, PROFESSIONSUBCODE, PROFESSIONDETAILCODE, COMPLEXDOCTORCODE, 
            ISOKRB, SPECIALMARK1, SPECIALMARK2, EXTRA1, EXTRA2, 
            PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID) 
            values(@pu6AId, @pu6Id, @pupId, @payerId, @deteFrom, @dateTo, 
            @activityTypeCode, @professionCodeText, @professionCode, @professionSubCode, @professionDetailCode, @complexDoctorCode, 
            @IsOKRB, @specialMark1, @specialMark2, @extra1, @extra2, 
            @vellabexProfessionId, @professionId, @professionDetailId)
            ";

        /// <summary>
        /// Matches on pu6AID in the WHERE clause and rewrites every other column, PU6ID included.
        /// Its parameter names are the same as the insert's, so both methods bind an identical set
        /// of values.
        /// </summary>
        public static string updateActivityPeriod = @"UPDATE tblPU6ActivityPeriod set PU6ID=@pu6Id, 
            PUPID = @pupId, PAYERID = @payerId, DETEFROM = @deteFrom, DATETO = @dateTo, 
            ACTIVITYTYPECODE = @activityTypeCode, PROFESSIONCODETEXT = @professionCodeText, 
            PROFESSIONCODE = @professionCode, PROFESSIONSUBCODE = @professionSubCode, 
            PROFESSIONDETAILCODE = @professionDetailCode, COMPLEXDOCTORCODE = @complexDoctorCode, 
            IsOKRB = @IsOKRB, SPECIALMARK1 = @specialMark1, SPECIALMARK2 = @specialMark2, 
            EXTRA1 = @extra1, EXTRA2 = @extra2, PPSPROFESSIONID = @vellabexProfessionId, 
            PROFESSIONID = @professionId, PROFESSIONDETAILID = @professionDetailId 
            where pu6AID= @pu6AId";

        /// <summary>
        /// Removes at most the rows holding one period id. When no row matches, the statement
        /// affects nothing and raises no error.
        /// </summary>
        public static string deleteActivityPeriod = "DELETE FROM tblPU6ActivityPeriod where pu6AID = @pu6AId";

        /// <summary>
        /// Yields a single row holding the number of rows with the given id, which is 0 when the id
        /// is absent.
        /// </summary>
        public static string isExitsActivityPeriod = "select count(*) from tblPU6ActivityPeriod where PU6AId = @PU6AId";


        /// <summary>
        /// Returns NULL on an empty table; SaveActivityPeriod treats that as 0, so the first row
        /// gets id 1.
        /// </summary>
        public static string getMaxPU6AIdCommand = @"select max(PU6AId) from tblPU6ActivityPeriod;";

        /// <summary>
        /// Filters on the form id, not the period id, so one call clears every period of that form.
        /// </summary>
        public static string deleteActivityPeriodsByPU6Id = @"delete from tblPU6ActivityPeriod where PU6Id = @PU6Id;";

        /// <summary>
        /// Reads every period of the given form, each attached to that same PU6DTO. Returns an
        /// empty list, never null, when the form has none.
        /// </summary>
        public List<ActivityPeriodDTO> GetActivityPeriods(PU6DTO pu6)
        {
            // Declared outside the using blocks so the list can still be returned after the reader
            // and command are disposed.
            List<ActivityPeriodDTO> activityPeriods;

            using (SQLiteCommand cmd = new SQLiteCommand(selectByPU6Id, BaseDB.GetConnection()))
            {
                // Only the form's id is taken from pu6 here. The same pu6 object is then passed to
                // ParseReader for every row.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pu6Id", DbType.Int64, pu6.PU6Id));

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // The list is created only after ExecuteReader succeeds. If the query throws,
                    // the exception propagates and no list is returned.
                    activityPeriods = new List<ActivityPeriodDTO>();

                    // The SELECT has no ORDER BY, so periods come back in whatever order SQLite
                    // yields them.
                    while (rdr.Read())
                    {
                        ActivityPeriodDTO activityPeriod = ParseReader(rdr, pu6);

                        activityPeriods.Add(activityPeriod);
                    }
                }
               
            }

            return activityPeriods;
        }

        /// <summary>
        /// Assigns the next id as the current max plus 1, then inserts. Example: with ids 3 and 7
        /// present, the new row gets 8. Run this only inside the caller's transaction so the max
        /// read and the insert stay together.
        /// </summary>
        public ActivityPeriodDTO SaveActivityPeriod(ActivityPeriodDTO activityPeriodDTO, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Stays 0 if the reader produces no row, which makes the new id 1.
            long pU6AId = 0;
            // The max query runs on the caller's connection and transaction, so it sees rows
            // inserted earlier in the same transaction. Example: saving three periods in one
            // transaction when the table's max is 7 gives them ids 8, 9 and 10.
            using (SQLiteCommand cmd = new SQLiteCommand(getMaxPU6AIdCommand, connection, transaction))
            {
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // A single row is expected; the null check covers the empty-table case
                        // where max() yields NULL.
                        pU6AId = rdr.IsDBNull(0) ? 0 : rdr.GetInt64(0); 
                    }
                }
            }
            // Overwrites any id the caller set, and returns the same instance with its PU6AId
            // changed.
            activityPeriodDTO.PU6AId = pU6AId + 1;
            // The id is set on the DTO before the insert runs. If the insert throws, the DTO keeps
            // the new id even though no row was written.
            InsertActivityPeriod(activityPeriodDTO, connection, transaction);
            // The caller gets back the object it passed in, now carrying the assigned id.
            return activityPeriodDTO;
        }


        /// <summary>
        /// Writes every column of an existing row, matched on PU6AId. Null-marker values in the DTO
        /// become database NULLs.
        /// </summary>
        static void UpdateActivityPeriod(ActivityPeriodDTO activityPeriod, SQLiteConnection con, SQLiteTransaction transaction)
        {
            // The command is enlisted in the caller's transaction, so the update takes effect or
            // is undone together with the rest of that transaction.
            using (SQLiteCommand cmd = new SQLiteCommand(updateActivityPeriod, con, transaction))
            {
                // If PU6AId is a null marker, it is bound as NULL. The WHERE comparison pu6AID =
                // NULL never matches, so no row is updated.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pu6AId", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PU6AId) ? (object)DBNull.Value : activityPeriod.PU6AId));
                // The cast to object gives both branches of the conditional a common type. Without
                // it, DBNull and long would not combine in one expression.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pu6Id", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PU6Id) ? (object)DBNull.Value : activityPeriod.PU6Id));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pupId", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PUPId) ? (object)DBNull.Value : activityPeriod.PUPId));
                // PayerId is taken from the owning form, not from the period, so PU6 must be set.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@payerId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.PU6.PayerId) ? (object)DBNull.Value : activityPeriod.PU6.PayerId));
                // Dates are bound as DbType.DateTime and read back with GetDateTime at ordinals 4
                // and 5.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@deteFrom", DbType.DateTime, BaseDTO.IsNullValue(activityPeriod.DateFrom) ? (object)DBNull.Value : activityPeriod.DateFrom));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@dateTo", DbType.DateTime, BaseDTO.IsNullValue(activityPeriod.DateTo) ? (object)DBNull.Value : activityPeriod.DateTo));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@activityTypeCode", DbType.String, BaseDTO.IsNullValue(activityPeriod.ActivityTypeCode) ? (object)DBNull.Value : activityPeriod.ActivityTypeCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionCodeText", DbType.String, BaseDTO.IsNullValue(activityPeriod.ProfessionCodeText) ? (object)DBNull.Value : activityPeriod.ProfessionCodeText));
                // The numeric profession codes are bound as Int32 and, unlike ActivityTypeCode and
                // ProfessionCodeText, are not text.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionCode) ? (object)DBNull.Value : activityPeriod.ProfessionCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionSubCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionSubCode) ? (object)DBNull.Value : activityPeriod.ProfessionSubCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionDetailCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionDetailCode) ? (object)DBNull.Value : activityPeriod.ProfessionDetailCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@complexDoctorCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ComplexDoctorCode) ? (object)DBNull.Value : activityPeriod.ComplexDoctorCode));
                // The flag is written as 1 or 0, never NULL; ParseReader calls GetInt16 on this
                // column without a null check and relies on that.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@IsOKRB", DbType.Int32, activityPeriod.IsOKRB ? 1 : 0));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@specialMark1", DbType.String, BaseDTO.IsNullValue(activityPeriod.SpecialMark1) ? (object)DBNull.Value : activityPeriod.SpecialMark1));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@specialMark2", DbType.String, BaseDTO.IsNullValue(activityPeriod.SpecialMark2) ? (object)DBNull.Value : activityPeriod.SpecialMark2));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@extra1", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.Extra1) ? (object)DBNull.Value : activityPeriod.Extra1));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@extra2", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.Extra2) ? (object)DBNull.Value : activityPeriod.Extra2));
                // The property VELLABEXProfessionId is stored in column PPSPROFESSIONID through
                // the parameter @vellabexProfessionId. The statement text, not the property name,
                // decides the column.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@vellabexProfessionId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.VELLABEXProfessionId) ? (object)DBNull.Value : activityPeriod.VELLABEXProfessionId));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionId) ? (object)DBNull.Value : activityPeriod.ProfessionId));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionDetailId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionDetailId) ? (object)DBNull.Value : activityPeriod.ProfessionDetailId));

                // The affected-row count is discarded, so updating a nonexistent id completes
                // silently.
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Inserts a row with every column; binds the same values, in the same way, as
        /// UpdateActivityPeriod.
        /// </summary>
        static void InsertActivityPeriod(ActivityPeriodDTO activityPeriod, SQLiteConnection con, SQLiteTransaction transaction)
        {
            // The row's id is whatever the DTO holds. SaveActivityPeriod sets it just before this
            // call.
            using (SQLiteCommand cmd = new SQLiteCommand(insertActivityPeriod, con, transaction))
            {
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pu6AId", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PU6AId) ? (object)DBNull.Value : activityPeriod.PU6AId));
                // The form link comes from the period's own PU6Id, not from PU6.PU6Id. The caller
                // must set it on the period.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pu6Id", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PU6Id) ? (object)DBNull.Value : activityPeriod.PU6Id));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@pupId", DbType.Int64, BaseDTO.IsNullValue(activityPeriod.PUPId) ? (object)DBNull.Value : activityPeriod.PUPId));
                // If the period's PU6 reference is null, this line throws NullReferenceException
                // before the statement runs.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@payerId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.PU6.PayerId) ? (object)DBNull.Value : activityPeriod.PU6.PayerId));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@deteFrom", DbType.DateTime, BaseDTO.IsNullValue(activityPeriod.DateFrom) ? (object)DBNull.Value : activityPeriod.DateFrom));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@dateTo", DbType.DateTime, BaseDTO.IsNullValue(activityPeriod.DateTo) ? (object)DBNull.Value : activityPeriod.DateTo));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@activityTypeCode", DbType.String, BaseDTO.IsNullValue(activityPeriod.ActivityTypeCode) ? (object)DBNull.Value : activityPeriod.ActivityTypeCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionCodeText", DbType.String, BaseDTO.IsNullValue(activityPeriod.ProfessionCodeText) ? (object)DBNull.Value : activityPeriod.ProfessionCodeText));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionCode) ? (object)DBNull.Value : activityPeriod.ProfessionCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionSubCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionSubCode) ? (object)DBNull.Value : activityPeriod.ProfessionSubCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionDetailCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionDetailCode) ? (object)DBNull.Value : activityPeriod.ProfessionDetailCode));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@complexDoctorCode", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ComplexDoctorCode) ? (object)DBNull.Value : activityPeriod.ComplexDoctorCode));
                // Because the flag is stored as exactly 1 or 0, ParseReader's comparison with 1
                // restores the original boolean.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@IsOKRB", DbType.Int32, activityPeriod.IsOKRB ? 1 : 0));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@specialMark1", DbType.String, BaseDTO.IsNullValue(activityPeriod.SpecialMark1) ? (object)DBNull.Value : activityPeriod.SpecialMark1));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@specialMark2", DbType.String, BaseDTO.IsNullValue(activityPeriod.SpecialMark2) ? (object)DBNull.Value : activityPeriod.SpecialMark2));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@extra1", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.Extra1) ? (object)DBNull.Value : activityPeriod.Extra1));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@extra2", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.Extra2) ? (object)DBNull.Value : activityPeriod.Extra2));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@vellabexProfessionId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.VELLABEXProfessionId) ? (object)DBNull.Value : activityPeriod.VELLABEXProfessionId));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionId) ? (object)DBNull.Value : activityPeriod.ProfessionId));
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@professionDetailId", DbType.Int32, BaseDTO.IsNullValue(activityPeriod.ProfessionDetailId) ? (object)DBNull.Value : activityPeriod.ProfessionDetailId));

                // The new row joins the caller's transaction, so it is kept or discarded with that
                // transaction.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes all periods of one form. A form with no periods is not an error; the command
        /// simply affects no rows.
        /// </summary>
        public void DeleteActivityPeriods(long pu6Id, SQLiteConnection con, SQLiteTransaction transaction)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(deleteActivityPeriodsByPU6Id, con, transaction))
            {
                // The id is passed as a plain long, with no null-marker check, unlike the write
                // methods.
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@PU6Id", DbType.Int64, pu6Id));

                // Only this table is affected. Anything else tied to the form is untouched here.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a DTO from one row of selectByPU6Id. The ordinals must match that SELECT list;
        /// ordinal 3 (PAYERID) is skipped because the payer comes from the form.
        /// </summary>
        static ActivityPeriodDTO ParseReader(SQLiteDataReader reader, PU6DTO pu6)
        {
            // The DTO is built around the form it belongs to, so PU6 is set. That lets a later
            // save read PayerId from it.
            ActivityPeriodDTO activityPeriod = new ActivityPeriodDTO(pu6);
            // Each column follows the same pattern. A database NULL becomes the property type's
            // null marker from GetNullValue, otherwise the typed value is read, which mirrors the
            // IsNullValue-to-DBNull mapping on the write side.
            activityPeriod.PU6AId = reader.IsDBNull(0) ? activityPeriod.PU6AId.GetNullValue() : reader.GetInt64(0);
            activityPeriod.PU6Id = reader.IsDBNull(1) ? activityPeriod.PU6Id.GetNullValue() : reader.GetInt64(1);
            activityPeriod.PUPId = reader.IsDBNull(2) ? activityPeriod.PUPId.GetNullValue() : reader.GetInt64(2);
            activityPeriod.DateFrom = reader.IsDBNull(4) ? activityPeriod.DateTo.GetNullValue() : reader.GetDateTime(4);
            activityPeriod.DateTo = reader.IsDBNull(5) ? activityPeriod.DateTo.GetNullValue() : reader.GetDateTime(5);
            activityPeriod.ActivityTypeCode = reader.IsDBNull(6) ? activityPeriod.ActivityTypeCode.GetNullValue() : reader.GetString(6);
            activityPeriod.ProfessionCodeText = reader.IsDBNull(7) ? activityPeriod.ProfessionCodeText.GetNullValue() : reader.GetString(7);
            // The profession codes are read back as Int32, the same type they were bound with.
            activityPeriod.ProfessionCode = reader.IsDBNull(8) ? activityPeriod.ProfessionCode.GetNullValue() : reader.GetInt32(8);
            activityPeriod.ProfessionSubCode = reader.IsDBNull(9) ? activityPeriod.ProfessionSubCode.GetNullValue() : reader.GetInt32(9);
            activityPeriod.ProfessionDetailCode = reader.IsDBNull(10) ? activityPeriod.ProfessionDetailCode.GetNullValue() : reader.GetInt16(10);
            activityPeriod.ComplexDoctorCode = reader.IsDBNull(11) ? activityPeriod.ComplexDoctorCode.GetNullValue() : reader.GetInt32(11);
            // Any stored value other than 1 reads as false.
            activityPeriod.IsOKRB = reader.GetInt16(12) == 1;
            activityPeriod.SpecialMark1 = reader.IsDBNull(13) ? activityPeriod.SpecialMark1.GetNullValue() : reader.GetString(13);
            activityPeriod.SpecialMark2 = reader.IsDBNull(14) ? activityPeriod.SpecialMark2.GetNullValue() : reader.GetString(14);
            // EXTRA1 and EXTRA2 are read as text and converted here; int.Parse throws on a
            // non-numeric stored value.
            string extra1 = "";
            string extra2 = "";
            // A NULL column gives the string's null marker, which the IsNullValue checks below
            // skip.
            extra1 = reader.IsDBNull(15) ? extra1.GetNullValue() : reader.GetString(15);
            extra2 = reader.IsDBNull(16) ? extra2.GetNullValue() : reader.GetString(16);
            // When EXTRA1 is NULL, Extra1 keeps whatever value the constructor gave it. Example: a
            // stored "42" sets Extra1 to 42.
            if (!BaseDTO.IsNullValue(extra1)){
                activityPeriod.Extra1 = int.Parse(extra1);
            }
            // EXTRA2 is handled independently of EXTRA1, so either can be present without the
            // other.
            if (!BaseDTO.IsNullValue(extra2)){
                activityPeriod.Extra2 = int.Parse(extra2);
            }
            // The last three ids occupy ordinals 17 to 19, matching the final three columns of
            // selectByPU6Id.
            activityPeriod.VELLABEXProfessionId = reader.IsDBNull(17) ? activityPeriod.VELLABEXProfessionId.GetNullValue() : reader.GetInt32(17);
            activityPeriod.ProfessionId = reader.IsDBNull(18) ? activityPeriod.ProfessionId.GetNullValue() : reader.GetInt32(18);
            activityPeriod.ProfessionDetailId = reader.IsDBNull(19) ? activityPeriod.ProfessionDetailId.GetNullValue() : reader.GetInt32(19);

            // A new DTO is built for each row, and all of them share the one PU6DTO passed in.
            return activityPeriod;
        }
    }
}
