/*
 * Stores and reads PU-6 forms in the SQLite table tblPU6 through fixed SQL text and typed
 * parameters. Saving writes the form row and then replaces its activity periods and contributions
 * in one transaction, using ActivityPeriodDB and ContributionDB. Removal deletes the same three
 * kinds of rows. Every read of whole rows goes through ParseReader, which relies on each select
 * constant listing the same 29 columns in one order. GetPU6Form then attaches the person,
 * profession, detail, periods and contributions from other DB classes. A NULL PU6PackId marks a
 * form as unpacked for the count, filter and duplicate-person queries; BaseDTO.IsNullValue turns
 * null markers into SQL NULL on the way in, and GetNullValue turns NULL back into markers on the
 * way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data;

using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Data access class for PU-6 forms that extends BaseDB, from which GetConnection and
    /// CreateInputParameter are used unqualified. Methods that take a connection and transaction
    /// run inside a unit of work that the caller opens and finishes. The others get a connection
    /// themselves, and where they write several rows they open and finish their own transaction.
    /// </summary>
    public class PU6DB : BaseDB, IPU6DB, IValidationContextItem
    {
        #region constants

        /// <summary>
        /// запрос на выборку формы ПУ6 по идентификатору
        /// </summary>
        public static string selectCommandByPU6Id = @"select PU6ID,PU6PACKID,PUPID,PU6TYPE, 
    PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR, 
    QUARTER,TARIFF,PAYMENTSUM,CONTRIBUTIONSUM,CONTRIBUTION,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT, 
    FILLDATE, PHONE, ACTIVITYTYPECODE, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, 
    COMPLEXDOCTORCODE, SPECIALMARK1, SPECIALMARK2, 
    PROFESSIONCODE, PROFESSIONSUBCODE, IsOKRB 
    from tblPU6 where PU6Id = @pu6Id;";

        /// <summary>
        /// запрос на выборку нераспакованых форм ПУ6
        /// </summary>
        public static string selectUnpackPU6Command = @"select PU6ID,PU6PACKID,PUPID,PU6TYPE, 
    PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR, 
    QUARTER,TARIFF,PAYMENTSUM,CONTRIBUTIONSUM,CONTRIBUTION,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT, 
    FILLDATE, PHONE, ACTIVITYTYPECODE, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, 
    COMPLEXDOCTORCODE, SPECIALMARK1, SPECIALMARK2, 
    PROFESSIONCODE, PROFESSIONSUBCODE, IsOKRB 
    from tblPU6 where PU6PackId is null;";

        /// <summary>
        /// запрос на выборку форм ПУ6 по пакету
        /// </summary>
        public static string selectPU6ByPackCommand = @"select PU6ID,PU6PACKID,PUPID,PU6TYPE, 
    PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR, 
    QUARTER,TARIFF,PAYMENTSUM,CONTRIBUTIONSUM,CONTRIBUTION,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT, 
    FILLDATE, PHONE, ACTIVITYTYPECODE, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, 
    COMPLEXDOCTORCODE, SPECIALMARK1, SPECIALMARK2, 
    PROFESSIONCODE, PROFESSIONSUBCODE, IsOKRB 
    from tblPU6 where PU6PackId = @PU6PackId;";

        /// <summary>
        /// запрос на выборку идентификаторов ПУ6 для пакета
        /// </summary>
        public static string selectPU6IdsByPackCommand = @"select PU6ID 
            from tblPU6 where PU6PackId = @PU6PackId;";

        /// <summary>
        /// запрос на выборку ПУ6 по PU6Type, Year, Quarter
        /// </summary>
        public static string selectCommandByFilter =
@"select PU6ID,PU6PACKID,PUPID,PU6TYPE, 
    PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR, 
    QUARTER,TARIFF,PAYMENTSUM,CONTRIBUTIONSUM,CONTRIBUTION,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT, 
    FILLDATE, PHONE, ACTIVITYTYPECODE, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, 
    COMPLEXDOCTORCODE, SPECIALMARK1, SPECIALMARK2, 
    PROFESSIONCODE, PROFESSIONSUBCODE, IsOKRB 
    from tblPU6 where (1=1) ";

        /// <summary>
        /// запрос на обновление ПУ6 формыв БД
        /// </summary>
        public static string updateCommand = @"update tblPU6 set PU6PACKID = @PU6PACKID,
    PUPID = @PUPID, PU6TYPE = @PU6TYPE, PAYERID = @PAYERID,
    ENSURANCENUM = @ENSURANCENUM, LNAME = @LNAME, FNAME = @FNAME, MNAME = @MNAME, YEAR = @YEAR,
    QUARTER = @QUARTER, TARIFF = @TARIFF, PAYMENTSUM = @PAYMENTSUM, CONTRIBUTIONSUM = @CONTRIBUTIONSUM,
    CONTRIBUTION = @CONTRIBUTION, ACTIVITYPERIODCOUNT = @ACTIVITYPERIODCOUNT, CONTRIBUTIONCOUNT = @CONTRIBUTIONCOUNT,
    FILLDATE = @FILLDATE, PHONE = @PHONE, ACTIVITYTYPECODE = @ACTIVITYTYPECODE, PPSPROFESSIONID = @PPSPROFESSIONID,
    PROFESSIONID = @PROFESSIONID, PROFESSIONDETAILID = @PROFESSIONDETAILID,
    COMPLEXDOCTORCODE = @COMPLEXDOCTORCODE, SPECIALMARK1 = @SPECIALMARK1, SPECIALMARK2 = @SPECIALMARK2, 
    PROFESSIONCODE = @PROFESSIONCODE, PROFESSIONSUBCODE = @PROFESSIONSUBCODE, IsOKRB = @IsOKRB 
    where PU6Id = @pu6Id;";
   
        /// <summary>
        /// запрос на вставку новой формы ПУ6 в БД
        /// </summary>
        public static string insertCommand = @"insert into tblPU6 
    (PU6ID, PU6PACKID,PUPID,PU6TYPE,PAYERID,ENSURANCENUM,LNAME,FNAME,MNAME,YEAR, 
    QUARTER,TARIFF,PAYMENTSUM,CONTRIBUTIONSUM,CONTRIBUTION,ACTIVITYPERIODCOUNT,CONTRIBUTIONCOUNT, 
    FILLDATE, PHONE, ACTIVITYTYPECODE, PPSPROFESSIONID, PROFESSIONID, PROFESSIONDETAILID, 
    COMPLEXDOCTORCODE, SPECIALMARK1, SPECIALMARK2, PROFESSIONCODE, PROFESSIONSUBCODE, IsOKRB)
    values (@PU6ID, @PU6PACKID,@PUPID,@PU6TYPE,@PAYERID,@ENSURANCENUM,@LNAME,@FNAME,@MNAME,@YEAR, 
    @QUARTER,@TARIFF,@PAYMENTSUM,@CONTRIBUTIONSUM,@CONTRIBUTION,@ACTIVITYPERIODCOUNT,@CONTRIBUTIONCOUNT, 
    @FILLDATE, @PHONE, @ACTIVITYTYPECODE, @PPSPROFESSIONID, @PROFESSIONID, @PROFESSIONDETAILID, 
    @COMPLEXDOCTORCODE, @SPECIALMARK1, @SPECIALMARK2, @PROFESSIONCODE, @PROFESSIONSUBCODE, @IsOKRB);";

        /// <summary>
        /// запрос на удаление формы пу6 по идентфиикатору
        /// </summary>
        public static string deleteCommand = @"delete from tblPU6 where pu6Id = @PU6ID;";

        /// <summary>
        /// запрос на на наличие формы ПУ6 в БД по идентификатору
        /// </summary>
        public static string isExistPU6Command = "select count(*) from tblPU6 where pu6Id = @pu6Id;";

        /// <summary>
        /// запрос на получение максимального ПУ6ID
        /// </summary>
        public static string getMaxPU6IdCommand = "select max(PU6Id) from tblPU6;";

        /// <summary>
        /// запрос для построения формы предварительного сплина
        /// </summary>
        public static string selectCountGroupByTypeYearQuarter = @"select count(*), PU6Type, Year, Quarter from tblPU6 group by PU6Type, Year, Quarter;";

        /// <summary>
        /// запрос для получения набора форм ПУ6 для распределения по пакетам
        /// </summary>
        public static string selectOrderByTypeYearQuarter = @"select PU6ID, PU6TYPE, YEAR, QUARTER 
            from tblPU6 where PU6PackId is null 
            order by PU6Type, Year, Quarter;";

        /// <summary>
        /// запрос на установку принадлежности формы ПУ6 к определенному пакету
        /// </summary>
        public static string updateSetPackCommand = @"update tblPU6 set PU6PackId = @PU6PACKID where PU6Id = @PU6ID";

        /// <summary>
        /// запрос на установку принадлежности формы ПУ6 к определенному плательщику
        /// </summary>
        public static string updateSetPayerCommand = @"update tblPU6 set payerId = @payerId where PU6Id = @PU6Id";

        /// <summary>
        /// запрос на вывод количества распакованных форм ПУ6
        /// </summary>
        public static string selectCountUnpackPU6 = @"select count(*) from tblPU6 where PU6PackId is null;";

        /// <summary>
        /// Запрос на получение кол-ва операивных форм с заданными КФ, ФИО
        /// </summary>
        public static string selectCountOperativeFormWithPerson =
@"select count(*) from tblPU6 where PU6PackId is null 
  and ensuranceNum = @EnsuranceNum 
  and (ifnull(LName, '') = ifnull(@LName, '')) 
  and substr(ifnull(FName, ''),1,1) = substr(ifnull(@FNameInitial, ''),1,1) 
  and substr(ifnull(MName, ''),1,1) = substr(ifnull(@MNameInitial, ''),1,1) ";

        /// <summary>
        /// запрос на обноввление даты заполнения для формы пу6 (по идентификатору)
        /// </summary>
        public static string updateFillDateCommand = @"update tblPU6 set FillDate = @FillDate where PU6Id = @PU6Id";

        #endregion constants

        /// <summary>
        /// сохранение новой формы ПУ-6 в БД
        /// </summary>
        /// <param name="pu6">новая форма ПУ-6</param>
        /// <returns>форма ПУ-6 с присвоенным первичным ключом</returns>
        public PU6DTO Save (PU6DTO pu6)
        {
            // Starts as an insert; only a count above zero from isExistPU6Command switches it to
            // an update.
            bool isInsert = true;
            SQLiteConnection connect = GetConnection();
            // Everything from the existence check to the reinsertion of children runs in this one
            // transaction, so a failure at any step leaves neither the form row nor its periods
            // and contributions partly written.
            SQLiteTransaction transaction = connect.BeginTransaction();
            try
            {
                using (SQLiteCommand cmdIsExistPU6 = new SQLiteCommand(isExistPU6Command, connect, transaction))
                {
                    // The check uses the incoming PU6Id, so a form whose id matches no row is
                    // treated as new and gets a fresh id further down, whatever value it carried.
                    cmdIsExistPU6.Parameters.Add(CreateInputParameter("@pu6Id", DbType.Int64, pu6.PU6Id));
                    using (SQLiteDataReader reader = cmdIsExistPU6.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // count(*) returns exactly one row, so this runs once: 0 keeps
                            // isInsert true and any positive count sets it to false.
                            isInsert = reader.GetInt32(0) > 0 ? false : true;
                        }
                    }
                }

                if(isInsert)
                {
                    long maxPU6Id = -1;
                    // The new key is not generated by the database; it is taken as the current
                    // maximum id plus one, read inside the same transaction as the insert.
                    using (SQLiteCommand cmdGetMaxPU6Id = new SQLiteCommand(getMaxPU6IdCommand, connect, transaction))
                    {
                        using (SQLiteDataReader reader = cmdGetMaxPU6Id.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // max() over an empty table yields NULL, which is read as 0, so
                                // the first form gets id 1; with ids up to 41 present, the new
                                // form gets 42.
                                maxPU6Id = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                            }
                        }
                    }
                    // The id is written back into the DTO before the insert, and this same object
                    // is returned, which lets the caller see the assigned key.
                    pu6.PU6Id = maxPU6Id + 1;

                    // InsertPU6 writes PU6ID explicitly, so the row stores exactly the
                    // max-plus-one value computed above.
                    InsertPU6(pu6, connect, transaction);
                }
                else
                {
                    // UpdatePU6 overwrites every column of the existing row with the DTO's values,
                    // including PU6PackId and PayerId, so stale values in the DTO replace newer
                    // ones in the table.
                    UpdatePU6(pu6, connect, transaction);
                }

                //сначала удаляем периоды и вклады из БД
                ActivityPeriodDB periodDb = new ActivityPeriodDB();
                ContributionDB contributionDB = new ContributionDB();
                // Children are replaced, not merged: all stored periods and contributions of this
                // form are deleted first, so entries removed from the DTO's lists also disappear
                // from the database.
                periodDb.DeleteActivityPeriods(pu6.PU6Id, connect, transaction);
                contributionDB.DeleteContributions(pu6.PU6Id, connect, transaction);

                //а затем снова вставлем все из формы
                if (pu6.ActivityPeriods != null)
                {
                    // Each period gets the form's current PU6Id before it is saved, which matters
                    // for a new form whose id was only assigned a few lines above.
                    foreach (var period in pu6.ActivityPeriods)
                    {
                        period.PU6Id = pu6.PU6Id;
                        periodDb.SaveActivityPeriod(period, connect, transaction);
                    }
                }
                
                // A null list leaves the form with no stored contributions, because the delete
                // above has already cleared them; an empty list has the same effect.
                if(pu6.Contributions != null)
                {
                    foreach (var contr in pu6.Contributions)
                    {
                        contr.PU6Id = pu6.PU6Id;
                        contributionDB.SaveContribution(contr, connect, transaction);
                    }
                }

                // Commit only after the form row and all of its children are written.
                transaction.Commit();
            }
            catch (Exception)
            {                    
                // Any failure rolls back the whole save and rethrows the original exception. For a
                // new form the DTO still holds the id assigned above, even though no row was kept.
                transaction.Rollback();
                throw;
            }

            return pu6;
        }

        /// <summary>
        /// сохранение формы ПУ-6 в БД
        /// </summary>
        /// <param name="pu6">сохраняемая форма ПУ-6</param>
        /// <param name="con">открытое подключение к БД</param>
        /// <param name="transaction">активная транзакция</param>
        private static void InsertPU6(PU6DTO pu6, SQLiteConnection con, SQLiteTransaction transaction)
        {
            // One parameter is bound for each placeholder of insertCommand, and the names must
            // match it. A column added to the SQL therefore needs a matching line here, in
            // UpdatePU6 and in ParseReader.
            using (SQLiteCommand cmd = new SQLiteCommand(insertCommand, con, transaction))
            {
                // Nullable fields go through BaseDTO.IsNullValue, so a DTO null marker is stored
                // as SQL NULL rather than as the marker value itself.
                cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64, BaseDTO.IsNullValue(pu6.PU6Id) ? DBNull.Value : (object)pu6.PU6Id));
                cmd.Parameters.Add(CreateInputParameter("@PU6PACKID", DbType.Int64, BaseDTO.IsNullValue(pu6.PU6PackId) ? DBNull.Value : (object)pu6.PU6PackId));
                cmd.Parameters.Add(CreateInputParameter("@PUPID", DbType.Int64, BaseDTO.IsNullValue(pu6.PUPId) ? DBNull.Value : (object)pu6.PUPId));
                // The type is stored in its client string form; PU6Type.Undefined is the only value
                // written as SQL NULL.
                cmd.Parameters.Add(CreateInputParameter("@PU6TYPE", DbType.String, (pu6.PU6Type != PU6Type.Undefined) ? (object)PU6TypeConverter.ToClientStr(pu6.PU6Type) : DBNull.Value));
                // PayerId is bound as Int32 while the ids above are Int64, which matches the
                // GetInt32 and GetInt64 reads in ParseReader.
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32, BaseDTO.IsNullValue(pu6.PayerId) ? DBNull.Value : (object)pu6.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@ENSURANCENUM", DbType.String, (!BaseDTO.IsNullValue(pu6.EnsuranceNum)) ? (object)pu6.EnsuranceNum : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@LNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.LName)) ? (object)pu6.LName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@FNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.FName)) ? (object)pu6.FName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@MNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.MName)) ? (object)pu6.MName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, BaseDTO.IsNullValue(pu6.Year) ? DBNull.Value : (object)pu6.Year));
                cmd.Parameters.Add(CreateInputParameter("@QUARTER", DbType.Int32, BaseDTO.IsNullValue(pu6.Quarter) ? DBNull.Value : (object)pu6.Quarter));
                // Money fields are bound as Decimal, and ParseReader reads them back with
                // GetDecimal.
                cmd.Parameters.Add(CreateInputParameter("@TARIFF", DbType.Decimal, BaseDTO.IsNullValue(pu6.Tariff) ? DBNull.Value : (object)pu6.Tariff));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal, BaseDTO.IsNullValue(pu6.PaymentSum) ? DBNull.Value : (object)pu6.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal, BaseDTO.IsNullValue(pu6.ContributionSum) ? DBNull.Value : (object)pu6.ContributionSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTION", DbType.Decimal, BaseDTO.IsNullValue(pu6.Contribution) ? DBNull.Value : (object)pu6.Contribution));
                cmd.Parameters.Add(CreateInputParameter("@ACTIVITYPERIODCOUNT", DbType.Int32, BaseDTO.IsNullValue(pu6.ActivityPeriodCount) ? DBNull.Value : (object)pu6.ActivityPeriodCount));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONCOUNT", DbType.Int32, BaseDTO.IsNullValue(pu6.ContributionCount) ? DBNull.Value : (object)pu6.ContributionCount));
                // FillDate is bound as DateTime, and ParseReader reads it back with GetDateTime.
                cmd.Parameters.Add(CreateInputParameter("@FILLDATE", DbType.DateTime, BaseDTO.IsNullValue(pu6.FillDate) ? DBNull.Value : (object)pu6.FillDate));
                cmd.Parameters.Add(CreateInputParameter("@PHONE", DbType.String, (!BaseDTO.IsNullValue(pu6.Phone)) ? (object)pu6.Phone : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@ACTIVITYTYPECODE", DbType.String, (!BaseDTO.IsNullValue(pu6.ActivityTypeCode)) ? (object)pu6.ActivityTypeCode : DBNull.Value));
                // The PPSPROFESSIONID column holds VELLABEXProfessionId. The names differ, so keep
                // this pairing when editing, here and in UpdatePU6 and ParseReader.
                cmd.Parameters.Add(CreateInputParameter("@PPSPROFESSIONID", DbType.Int32, BaseDTO.IsNullValue(pu6.VELLABEXProfessionId) ? DBNull.Value : (object)pu6.VELLABEXProfessionId));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONID", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionId) ? DBNull.Value : (object)pu6.ProfessionId));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONDETAILID", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionDetailId) ? DBNull.Value : (object)pu6.ProfessionDetailId));
                cmd.Parameters.Add(CreateInputParameter("@COMPLEXDOCTORCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ComplexDoctorCode) ? DBNull.Value : (object)pu6.ComplexDoctorCode));
                cmd.Parameters.Add(CreateInputParameter("@SPECIALMARK1", DbType.String, (!BaseDTO.IsNullValue(pu6.SpecialMark1)) ? (object)pu6.SpecialMark1 : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@SPECIALMARK2", DbType.String, (!BaseDTO.IsNullValue(pu6.SpecialMark2)) ? (object)pu6.SpecialMark2 : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionCode) ? DBNull.Value : (object)pu6.ProfessionCode));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONSUBCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionSubCode) ? DBNull.Value : (object)pu6.ProfessionSubCode));
                // IsOKRB is never NULL: true is stored as 1 and false as 0.
                cmd.Parameters.Add(CreateInputParameter("@IsOKRB", DbType.Int32, (pu6.IsOKRB ? 1 : 0)));

                // The affected row count is not checked; a failed insert surfaces as an exception,
                // which Save catches to roll back.
                cmd.ExecuteNonQuery();
            }            
        }

        /// <summary>
        /// обновление формы ПУ-6 в БД
        /// </summary>
        /// <param name="pu6">сохраняемая форма ПУ-6</param>
        /// <param name="con">открытое подключение к БД</param>
        /// <param name="transaction">активная транзакция</param>
        private static void UpdatePU6(PU6DTO pu6, SQLiteConnection con, SQLiteTransaction transaction)
        {
            // Binds the same values as InsertPU6, except that the id feeds the where clause, so an
            // update never changes the key itself.
            using (SQLiteCommand cmd = new SQLiteCommand(updateCommand, con, transaction))
            {
                // A null-marker id would bind as NULL, and PU6Id = NULL matches no row, so nothing
                // would be updated. Save reaches this method only after the count found the id.
                cmd.Parameters.Add(CreateInputParameter("@pu6Id", DbType.Int64, BaseDTO.IsNullValue(pu6.PU6Id) ? DBNull.Value : (object)pu6.PU6Id));
                cmd.Parameters.Add(CreateInputParameter("@PU6PACKID", DbType.Int64, BaseDTO.IsNullValue(pu6.PU6PackId) ? DBNull.Value : (object)pu6.PU6PackId));
                cmd.Parameters.Add(CreateInputParameter("@PUPID", DbType.Int64, BaseDTO.IsNullValue(pu6.PUPId) ? DBNull.Value : (object)pu6.PUPId));
                // Undefined type is stored as NULL, the same rule as in InsertPU6, so a round trip
                // through ParseReader gives Undefined back.
                cmd.Parameters.Add(CreateInputParameter("@PU6TYPE", DbType.String, (pu6.PU6Type != PU6Type.Undefined) ? (object)PU6TypeConverter.ToClientStr(pu6.PU6Type) : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32, BaseDTO.IsNullValue(pu6.PayerId) ? DBNull.Value : (object)pu6.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@ENSURANCENUM", DbType.String, (!BaseDTO.IsNullValue(pu6.EnsuranceNum)) ? (object)pu6.EnsuranceNum : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@LNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.LName)) ? (object)pu6.LName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@FNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.FName)) ? (object)pu6.FName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@MNAME", DbType.String, (!BaseDTO.IsNullValue(pu6.MName)) ? (object)pu6.MName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, BaseDTO.IsNullValue(pu6.Year) ? DBNull.Value : (object)pu6.Year));
                cmd.Parameters.Add(CreateInputParameter("@QUARTER", DbType.Int32, BaseDTO.IsNullValue(pu6.Quarter) ? DBNull.Value : (object)pu6.Quarter));
                cmd.Parameters.Add(CreateInputParameter("@TARIFF", DbType.Decimal, BaseDTO.IsNullValue(pu6.Tariff) ? DBNull.Value : (object)pu6.Tariff));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal, BaseDTO.IsNullValue(pu6.PaymentSum) ? DBNull.Value : (object)pu6.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal, BaseDTO.IsNullValue(pu6.ContributionSum) ? DBNull.Value : (object)pu6.ContributionSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTION", DbType.Decimal, BaseDTO.IsNullValue(pu6.Contribution) ? DBNull.Value : (object)pu6.Contribution));
                cmd.Parameters.Add(CreateInputParameter("@ACTIVITYPERIODCOUNT", DbType.Int32, BaseDTO.IsNullValue(pu6.ActivityPeriodCount) ? DBNull.Value : (object)pu6.ActivityPeriodCount));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONCOUNT", DbType.Int32, BaseDTO.IsNullValue(pu6.ContributionCount) ? DBNull.Value : (object)pu6.ContributionCount));
                cmd.Parameters.Add(CreateInputParameter("@FILLDATE", DbType.DateTime, BaseDTO.IsNullValue(pu6.FillDate) ? DBNull.Value : (object)pu6.FillDate));
                cmd.Parameters.Add(CreateInputParameter("@PHONE", DbType.String, (!BaseDTO.IsNullValue(pu6.Phone)) ? (object)pu6.Phone : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@ACTIVITYTYPECODE", DbType.String, (!BaseDTO.IsNullValue(pu6.ActivityTypeCode)) ? (object)pu6.ActivityTypeCode : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PPSPROFESSIONID", DbType.Int32, BaseDTO.IsNullValue(pu6.VELLABEXProfessionId) ? DBNull.Value : (object)pu6.VELLABEXProfessionId));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONID", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionId) ? DBNull.Value : (object)pu6.ProfessionId));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONDETAILID", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionDetailId) ? DBNull.Value : (object)pu6.ProfessionDetailId));
                cmd.Parameters.Add(CreateInputParameter("@COMPLEXDOCTORCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ComplexDoctorCode) ? DBNull.Value : (object)pu6.ComplexDoctorCode));
                cmd.Parameters.Add(CreateInputParameter("@SPECIALMARK1", DbType.String, (!BaseDTO.IsNullValue(pu6.SpecialMark1)) ? (object)pu6.SpecialMark1 : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@SPECIALMARK2", DbType.String, (!BaseDTO.IsNullValue(pu6.SpecialMark2)) ? (object)pu6.SpecialMark2 : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionCode) ? DBNull.Value : (object)pu6.ProfessionCode));
                cmd.Parameters.Add(CreateInputParameter("@PROFESSIONSUBCODE", DbType.Int32, BaseDTO.IsNullValue(pu6.ProfessionSubCode) ? DBNull.Value : (object)pu6.ProfessionSubCode));
                cmd.Parameters.Add(CreateInputParameter("@IsOKRB", DbType.Int32, (pu6.IsOKRB ? 1 : 0)));

                // The row count is ignored; Save has already confirmed in the same transaction
                // that the row exists.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// заполнение данных формы ПУ-6 из активного Reader
        /// </summary>
        /// <param name="reader">база данных с записью о форме ПУ-6</param>
        /// <returns>форма ПУ-6</returns>
        private static PU6DTO ParseReader(SQLiteDataReader reader)
        {
            // Reads by ordinal, so it depends on the column order shared by selectCommandByPU6Id,
            // selectUnpackPU6Command, selectPU6ByPackCommand and selectCommandByFilter. Reordering
            // any of those selects shifts every later field.
            PU6DTO pu6 = new PU6DTO();
            // For each column, SQL NULL becomes BaseDTO.GetNullValue for the property, which
            // reverses the IsNullValue test applied when saving.
            pu6.PU6Id = reader.IsDBNull(0) ? BaseDTO.GetNullValue(pu6.PU6Id) : reader.GetInt64(0);
            pu6.PU6PackId = reader.IsDBNull(1) ? BaseDTO.GetNullValue(pu6.PU6PackId) : reader.GetInt64(1);
            pu6.PUPId = reader.IsDBNull(2) ? BaseDTO.GetNullValue(pu6.PUPId) : reader.GetInt64(2);
            // A NULL type column reads back as PU6Type.Undefined, mirroring the save rule; other
            // text is parsed by PU6TypeConverter.ToPU6Type.
            pu6.PU6Type = reader.IsDBNull(3) ? PU6Type.Undefined : PU6TypeConverter.ToPU6Type(reader.GetString(3));
            pu6.PayerId = reader.IsDBNull(4) ? BaseDTO.GetNullValue(pu6.PayerId) : reader.GetInt32(4);
            pu6.EnsuranceNum = reader.IsDBNull(5) ? BaseDTO.GetNullValue(pu6.EnsuranceNum) : reader.GetString(5);
            pu6.LName = reader.IsDBNull(6) ? BaseDTO.GetNullValue(pu6.LName) : reader.GetString(6);
            pu6.FName = reader.IsDBNull(7) ? BaseDTO.GetNullValue(pu6.FName) : reader.GetString(7);
            pu6.MName = reader.IsDBNull(8) ? BaseDTO.GetNullValue(pu6.MName) : reader.GetString(8);
            // Year, Quarter and the two count fields are read with GetInt16, although the save
            // methods bind them as Int32.
            pu6.Year = reader.IsDBNull(9) ? BaseDTO.GetNullValue(pu6.Year) : reader.GetInt16(9);
            pu6.Quarter = reader.IsDBNull(10) ? BaseDTO.GetNullValue(pu6.Quarter) : reader.GetInt16(10);
            pu6.Tariff = reader.IsDBNull(11) ? BaseDTO.GetNullValue(pu6.Tariff) : reader.GetDecimal(11);
            pu6.PaymentSum = reader.IsDBNull(12) ? BaseDTO.GetNullValue(pu6.PaymentSum) : reader.GetDecimal(12);
            pu6.ContributionSum = reader.IsDBNull(13) ? BaseDTO.GetNullValue(pu6.ContributionSum) : reader.GetDecimal(13);
            pu6.Contribution = reader.IsDBNull(14) ? BaseDTO.GetNullValue(pu6.Contribution) : reader.GetDecimal(14);
            pu6.ActivityPeriodCount = reader.IsDBNull(15) ? BaseDTO.GetNullValue(pu6.ActivityPeriodCount) : reader.GetInt16(15);
            pu6.ContributionCount = reader.IsDBNull(16) ? BaseDTO.GetNullValue(pu6.ContributionCount) : reader.GetInt16(16);
            pu6.FillDate = reader.IsDBNull(17) ? BaseDTO.GetNullValue(pu6.FillDate) : reader.GetDateTime(17);
            pu6.Phone = reader.IsDBNull(18) ? BaseDTO.GetNullValue(pu6.Phone) : reader.GetString(18);
            pu6.ActivityTypeCode = reader.IsDBNull(19) ? BaseDTO.GetNullValue(pu6.ActivityTypeCode) : reader.GetString(19);
            pu6.VELLABEXProfessionId = reader.IsDBNull(20) ? BaseDTO.GetNullValue(pu6.VELLABEXProfessionId) : reader.GetInt32(20);
            pu6.ProfessionId = reader.IsDBNull(21) ? BaseDTO.GetNullValue(pu6.ProfessionId) : reader.GetInt32(21);
            pu6.ProfessionDetailId = reader.IsDBNull(22) ? BaseDTO.GetNullValue(pu6.ProfessionDetailId) : reader.GetInt32(22);
            pu6.ComplexDoctorCode = reader.IsDBNull(23) ? BaseDTO.GetNullValue(pu6.ComplexDoctorCode) : reader.GetInt32(23);
            pu6.SpecialMark1 = reader.IsDBNull(24) ? BaseDTO.GetNullValue(pu6.SpecialMark1) : reader.GetString(24);
            pu6.SpecialMark2 = reader.IsDBNull(25) ? BaseDTO.GetNullValue(pu6.SpecialMark2) : reader.GetString(25);
            pu6.ProfessionCode = reader.IsDBNull(26) ? BaseDTO.GetNullValue(pu6.ProfessionCode) : reader.GetInt32(26);
            pu6.ProfessionSubCode = reader.IsDBNull(27) ? BaseDTO.GetNullValue(pu6.ProfessionCode) : reader.GetInt32(27);
            // Only a stored 1 gives true; 0 or any other number gives false.
            pu6.IsOKRB = reader.GetInt16(28) == 1 ? true : false;
            return pu6;
        }

        /// <summary>
        /// получение из базы данных по данным формы ПУ-6
        /// </summary>
        /// <param name="pu6">запоняемая форма ПУ-6</param>
        public void FillPU6FormWithInnerObjects(PU6DTO pu6)
        {
            // Loads periods, contributions, the person and the profession into an already read
            // form. The profession id used depends on IsOKRB: ProfessionId when true,
            // VELLABEXProfessionId otherwise.
            ActivityPeriodDB activityDB = new ActivityPeriodDB();
            ContributionDB contributionDB = new ContributionDB();
            PersonDB personDB = new PersonDB();
            ProfessionDB professionDB = new ProfessionDB();
            ProfessionDetailDB professionDetailDB = new ProfessionDetailDB();

            // Periods are fetched with the whole DTO, while contributions and the person are
            // fetched by single keys, each through its own DB class.
            pu6.ActivityPeriods = activityDB.GetActivityPeriods(pu6);
            pu6.Contributions = contributionDB.GetContributions(pu6.PU6Id);
            pu6.Person = personDB.GetPersonByEnsuranceNumber(pu6.EnsuranceNum);
            pu6.ProfessionDTO = professionDB.GetProfession((pu6.IsOKRB) ? pu6.ProfessionId : pu6.VELLABEXProfessionId, pu6.IsOKRB);
            // The detail is looked up only when ProfessionDetailId is set, and it is attached to
            // the ProfessionDTO just loaded, so that object must be non-null here. Unlike
            // GetPU6Form, this method does not copy ProfessionDetailCode or ComplexDoctorCode onto
            // the form.
            if (!BaseDTO.IsNullValue(pu6.ProfessionDetailId))
            {
                pu6.ProfessionDTO.ProfessionDetail = professionDetailDB.GetProfessionDetailById(pu6.ProfessionDetailId);
            }            
        }

        /// <summary>
        /// получение формы ПУ-6 по идентификатору
        /// </summary>
        /// <param name="pu6Id">идентификатор формы ПУ-6</param>
        /// <returns>форма ПУ-6</returns>
        public PU6DTO GetPU6Form(long pu6Id)
        {
            // Stays null when no row has this id, and the method then returns null without loading
            // anything else.
            PU6DTO pu6 = null;            
            using (SQLiteCommand cmd = new SQLiteCommand(selectCommandByPU6Id, BaseDB.GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@pu6Id", DbType.Int64, pu6Id));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // PU6Id is the lookup key, so at most one row is expected; if several came
                    // back, the last one read would be kept.
                    while (reader.Read())
                    {
                        pu6 = ParseReader(reader);
                    }
                }
            }

            if (pu6 != null)
            {
                PersonDB personDB = new PersonDB();
                ProfessionDB professionDB = new ProfessionDB();
                ProfessionDTO professionDTO = null;

                pu6.Person = personDB.GetPersonByEnsuranceNumber(pu6.EnsuranceNum);
                // IsOKRB decides both which stored id is passed to ProfessionDB and the lookup
                // mode it is given: ProfessionId when true, VELLABEXProfessionId when false.
                if (pu6.IsOKRB)
                {
                    professionDTO = professionDB.GetProfession(pu6.ProfessionId, pu6.IsOKRB);
                }
                else 
                {
                    professionDTO = professionDB.GetProfession(pu6.VELLABEXProfessionId, pu6.IsOKRB);
                }
                pu6.ProfessionDTO = professionDTO;

                // When a detail id is set, the detail is attached to the profession, and its code
                // is copied to both the profession and the form, so callers can read it from
                // either place. This needs ProfessionDTO to be non-null.
                if (!BaseDTO.IsNullValue(pu6.ProfessionDetailId))
                {
                    ProfessionDetailDB professionDetailDB = new ProfessionDetailDB();
                    VELLABEX.Domain.PU6.DTO.ProfessionDetailDTO professionDetailDTO = professionDetailDB.GetProfessionDetailById(pu6.ProfessionDetailId);
                    pu6.ProfessionDTO.ProfessionDetail = professionDetailDTO;
                    pu6.ProfessionDTO.ProfessionDetailCode = professionDetailDTO.ProfessionDetailCode;
                    pu6.ProfessionDetailCode = professionDetailDTO.ProfessionDetailCode;
                }

                ActivityPeriodDB activityDB = new ActivityPeriodDB();
                pu6.ActivityPeriods = activityDB.GetActivityPeriods(pu6);
                // ComplexDoctorCode is taken from the first activity period, in the order
                // GetActivityPeriods returns them, and copied onto both the profession and the
                // form, replacing the value read from the form row. With no periods, the stored
                // column value stays.
                if (pu6.ActivityPeriods != null && pu6.ActivityPeriods.Count > 0)
                {
                    pu6.ProfessionDTO.ComplexDoctorCode = pu6.ActivityPeriods[0].ComplexDoctorCode;
                    pu6.ComplexDoctorCode = pu6.ProfessionDTO.ComplexDoctorCode;
                }

                ContributionDB contributionDB = new ContributionDB();
                // Contributions are loaded by the requested id, which equals pu6.PU6Id because the
                // row was found by it.
                pu6.Contributions = contributionDB.GetContributions(pu6Id);
            }

            return pu6;
        }

        /// <summary>
        /// Выборка идентификаторов ПУ6 для пакета с учетом транзакционности
        /// </summary>
        /// <param name="pu6PackId">идентификатор пакетв</param>
        /// <param name="connection">соединение с БД</param>
        /// <param name="transaction">транзакция с БД</param>
        /// <returns>набор идентификаторов форм ПУ6</returns>
        public List<long> GetPU6Ids(long pu6PackId, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            List<long> pu6Ids = new List<long>();
            // Runs on the caller's connection and transaction, so it sees rows written earlier in
            // that transaction even before they are committed.
            using (SQLiteCommand cmd = new SQLiteCommand(selectPU6IdsByPackCommand, connection, transaction))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PackId", DbType.Int64, pu6PackId));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    long pu6Id = 0;
                    while (reader.Read())
                    {
                        // A NULL id becomes the long null marker and is still added, so the list
                        // has one entry per row of the pack; a pack with no forms gives an empty
                        // list.
                        pu6Id = reader.IsDBNull(0) ? BaseDTO.GetNullValue(pu6Id) : reader.GetInt64(0);
                        pu6Ids.Add(pu6Id);
                    }
                }
            }
            return pu6Ids;
        }

        /// <summary>
        /// Обновление дат заполнения
        /// </summary>
        /// <param name="pu6Ids">ПУ6 идентификаторы</param>
        /// <param name="fillDate">дата заполнения</param>
        public void UpdateFillDate(List<long> pu6Ids, DateTime fillDate)
        {
            // Each id gets its own command, and each update is written as soon as it runs. There
            // is no transaction here, so if one update throws, the earlier ones stay written and
            // the later ids are skipped. An empty list does nothing.
            foreach (long pu6Id in pu6Ids)
            {
                using (SQLiteCommand cmd = new SQLiteCommand(updateFillDateCommand, GetConnection()))
                {
                    cmd.Parameters.Add(CreateInputParameter("@PU6Id", DbType.Int64, BaseDTO.IsNullValue(pu6Id) ? DBNull.Value : (object)pu6Id));
                    // The same date is written to every listed form; a null-marker date stores
                    // NULL in all of them.
                    cmd.Parameters.Add(CreateInputParameter("@FillDate", DbType.DateTime, BaseDTO.IsNullValue(fillDate) ? DBNull.Value : (object)fillDate));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// получение всех форм ПУ6 не входящих в пакет
        /// </summary>
        /// <returns>Набор форм ПУ-6</returns>
        public List<PU6DTO> GetUnpackedPU6Forms()
        {
            List<PU6DTO> pu6DTOs = new List<PU6DTO>();

            // Returns every form whose PU6PackId is NULL, built by ParseReader alone, so periods,
            // contributions, person and profession are not loaded.
            using (SQLiteCommand cmd = new SQLiteCommand(selectUnpackPU6Command, BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    pu6DTOs = new List<PU6DTO>();
                    while (reader.Read())
                    {
                        PU6DTO pu6DTO = ParseReader(reader);
                        pu6DTOs.Add(pu6DTO);
                    }
                }
            }
            // An empty list, never null, when no unpacked forms exist.
            return pu6DTOs;
        }

        /// <summary>
        /// Получение форм по фильтру
        /// </summary>
        /// <param name="pu6PackId">Идентификатор пакета</param>
        /// <param name="lastName">фильтр по ФАМИЛИИ</param>
        /// <param name="ensuranceNum">фильтр по КФ</param>
        /// <param name="activityTypeCode">фильтр по коду деятельности</param>
        /// <param name="tariff">фильтр по тарифу</param>
        /// <returns>массив форм ПУ-6</returns>
        public List<PU6DTO> GetPU6FormsByArchiveFilter(long pu6PackId, string lastName, string ensuranceNum, string activityTypeCode, decimal tariff)
        {
            // Optional filters are appended to selectCommandByFilter, whose where (1=1) lets every
            // clause start with and. With no filter set, all forms in the table are returned,
            // packed or not.
            StringBuilder query = new StringBuilder(selectCommandByFilter);
            // A pack id of zero or less means no pack filter. The ifnull on both sides makes a
            // NULL pack column compare as -1, so it never matches a positive id.
            if (pu6PackId > 0)
            {
                query.Append(" and (ifnull(PU6PackId, -1) = ifnull(@PU6PackId, -1)) ");
            }
            if (!string.IsNullOrEmpty(lastName))
            {
                // Both sides replace a capital Ё with Е, and the % added to the parameter below
                // makes this a prefix match. For example, Ёж becomes Еж% and matches both Ежов and
                // Ёжиков.
                query.Append(" and (REPLACE(LName,'Ё','Е') LIKE REPLACE(@LName,'Ё','Е')) ");
            }
            if (!string.IsNullOrEmpty(ensuranceNum))
            {
                // Ensurance number and activity code are prefix matches too, because a % is
                // appended to their parameter values below.
                query.Append(" and (EnsuranceNum LIKE @EnsuranceNum) ");
            }
            if (!string.IsNullOrEmpty(activityTypeCode))
            {
                query.Append(" and (ActivityTypeCode LIKE @ActivityTypeCode) ");
            }
            // A tariff of zero or less skips this filter; otherwise the stored tariff must equal
            // it exactly.
            if (tariff > decimal.Zero)
            {
                query.Append(" and (Tariff = @Tariff) ");
            }


            List<PU6DTO> pu6DTOs = new List<PU6DTO>();

            using (SQLiteCommand cmd = new SQLiteCommand(query.ToString(), BaseDB.GetConnection()))
            {
                // All five parameters are bound every time, even when their clause was not
                // appended. The % is concatenated in C#, so a null string becomes just %, but its
                // clause is absent in that case anyway.
                cmd.Parameters.Add(CreateInputParameter("@PU6PackId", DbType.Int64, pu6PackId));
                cmd.Parameters.Add(CreateInputParameter("@LName", DbType.String, lastName + "%"));
                cmd.Parameters.Add(CreateInputParameter("@EnsuranceNum", DbType.String, ensuranceNum + "%"));
                cmd.Parameters.Add(CreateInputParameter("@ActivityTypeCode", DbType.String, activityTypeCode + "%"));
                cmd.Parameters.Add(CreateInputParameter("@Tariff", DbType.Decimal, tariff));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PU6DTO pu6DTO = ParseReader(reader);
                        pu6DTOs.Add(pu6DTO);
                    }
                }
            }
            return pu6DTOs;
        }

        /// <summary>
        /// Получение форм по фильтру (Операивная обработка)
        /// </summary>
        /// <param name="ensuranceNum">Фильтр по КФ</param>
        /// <param name="lastName">Фильтр по Фамилии</param>
        /// <param name="quarter">Фильтр по кварталу</param>
        /// <param name="year">Фильтр по году</param>
        /// <param name="activityTypeCode">Фильтр по коду деятельности</param>
        /// <param name="tariff">Фильтр по тарифу</param>
        /// <param name="fillDate">Дата формыирования</param>
        /// <param name="pu6Type">фильтр по типу ПУ6</param>
        /// <returns>Результат</returns>
        public List<PU6DTO> GetPU6FormsByOperativeFilter(string ensuranceNum, string lastName, int quarter, int year, string activityTypeCode, decimal tariff, DateTime fillDate, PU6Type pu6Type)
        {
            StringBuilder query = new StringBuilder(selectCommandByFilter);
            // Unlike the archive filter, this one always restricts the result to forms that have
            // no pack.
            query.Append(" and (PU6PackId is null) ");
            if (!string.IsNullOrEmpty(lastName))
            {
                // Here the % is appended in SQL rather than in C#, so the parameters below carry
                // the raw filter text.
                query.Append(" and (REPLACE(LName,'Ё','Е') LIKE REPLACE(@LName,'Ё','Е') || '%') ");
            }
            if (!string.IsNullOrEmpty(ensuranceNum))
            {
                query.Append(" and (EnsuranceNum LIKE @EnsuranceNum || '%') ");
            }
            // Quarter and year filter only when positive. A NULL column compares as -1, so it
            // never matches a positive value.
            if (quarter > 0)
            {
                query.Append(" and (ifnull(Quarter, -1) = ifnull(@Quarter, -1)) ");
            }
            if (year > 0)
            {
                query.Append(" and (ifnull(Year, -1) = ifnull(@Year, -1)) ");
            }
            // A DTO null date or DateTime.MinValue both mean no date filter. @FillDate is bound
            // under the same test below, so the clause and its parameter always appear together;
            // the match is exact equality with the stored value.
            if (!BaseDTO.IsNullValue(fillDate) && fillDate != DateTime.MinValue)
            {
                query.Append(" and (ifnull(FillDate, -1) = ifnull(@FillDate, -1)) ");
            }
            if (!string.IsNullOrEmpty(activityTypeCode))
            {
                query.Append(" and (ActivityTypeCode LIKE @ActivityTypeCode || '%') ");
            }
            if (tariff > decimal.Zero)
            {
                // The parameter is cast to decimal in SQL before it is compared with the stored
                // tariff, and a NULL tariff compares as -1.
                query.Append(" and (ifnull(Tariff, -1) = ifnull(CAST(@Tariff as decimal), -1)) ");
            }
            // Only types ordered after PU6Type.Undefined add a filter. The pattern uses ToStr, while
            // saves store ToClientStr.
            if (pu6Type > PU6Type.Undefined)
            {
                query.Append(" and (PU6Type LIKE @PU6Type || '%') ");
            }

            List<PU6DTO> pu6DTOs = new List<PU6DTO>();

            using (SQLiteCommand cmd = new SQLiteCommand(query.ToString(), BaseDB.GetConnection()))
            {
                // These parameters are bound whether or not their clauses were added; only
                // @FillDate and @PU6Type are bound conditionally, under the same tests that append
                // their clauses.
                cmd.Parameters.Add(CreateInputParameter("@LName", DbType.String, lastName));
                cmd.Parameters.Add(CreateInputParameter("@EnsuranceNum", DbType.String, ensuranceNum));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", DbType.Int32, quarter));
                cmd.Parameters.Add(CreateInputParameter("@Year", DbType.Int32, year));
                if (!BaseDTO.IsNullValue(fillDate) && fillDate != DateTime.MinValue)
                {
                    cmd.Parameters.Add(CreateInputParameter("@FillDate", DbType.DateTime, fillDate));
                }
                cmd.Parameters.Add(CreateInputParameter("@ActivityTypeCode", DbType.String, activityTypeCode));                
                cmd.Parameters.Add(CreateInputParameter("@Tariff", DbType.Decimal, tariff));
                if (pu6Type > PU6Type.Undefined)
                {
                    // The pattern text comes from PU6TypeConverter.ToStr, and the trailing % in
                    // the clause turns it into a prefix match on the stored type text.
                    cmd.Parameters.Add(CreateInputParameter("@PU6Type", DbType.String, PU6TypeConverter.ToStr(pu6Type)));                    
                }

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PU6DTO pu6DTO = ParseReader(reader);
                        pu6DTOs.Add(pu6DTO);
                    }
                }
            }
            return pu6DTOs;
        }

        /// <summary>
        /// получение всех форм ПУ6 не входящих в пакет
        /// </summary>
        /// <returns>Набор форм ПУ-6</returns>
        public List<PU6DTO> GetUnpackPU6Forms()
        {
            List<PU6DTO> pu6DTOs = new List<PU6DTO>();

            // Same query and parsing as GetUnpackedPU6Forms, so it returns the same list of
            // unpacked forms without inner objects.
            using (SQLiteCommand cmd = new SQLiteCommand(selectUnpackPU6Command, BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    pu6DTOs = new List<PU6DTO>();
                    while (reader.Read())
                    {
                        PU6DTO pu6DTO = ParseReader(reader);
                        pu6DTOs.Add(pu6DTO);
                    }
                }
            }
            return pu6DTOs;
        }

        /// <summary>
        /// получение форм по пакету для передачи в Application Layer
        /// </summary>
        /// <param name="packId">идентификатор пакета</param>
        /// <returns>Набор форм ПУ-6</returns>
        public List<PU6DTO> GetPU6Forms(long packId)
        {
            List<PU6DTO> pu6DTOs = new List<PU6DTO>();

            // Returns the forms of one pack as bare rows from ParseReader.
            // GetPU6FormsWithContributionAndCharges loads the inner objects as well.
            using (SQLiteCommand cmd = new SQLiteCommand(selectPU6ByPackCommand, BaseDB.GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PackId", DbType.Int64, packId));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    pu6DTOs = new List<PU6DTO>();
                    while (reader.Read())
                    {
                        PU6DTO pu6DTO = ParseReader(reader);
                        pu6DTOs.Add(pu6DTO);
                    }
                }
            }
            return pu6DTOs;
        }

        /// <summary>
        /// Получает ПУ6 с учетом взносов и отчислений
        /// </summary>
        /// <param name="packId">Идфентификатор пакета</param>
        /// <returns>Результат</returns>
        public List<PU6DTO> GetPU6FormsWithContributionAndCharges(long packId)
        {
            // The ids are read in a short transaction of their own; if that fails, it is rolled
            // back and the error goes to the caller.
            SQLiteConnection connection = BaseDB.GetConnection();
            SQLiteTransaction transaction = connection.BeginTransaction();
            List<long> pu6Ids = new List<long>();
            List<PU6DTO> pu6DTOs = new List<PU6DTO>();
            try
            {
                // Only the id list is read inside this transaction; the forms themselves are
                // loaded after it has been committed.
                pu6Ids = GetPU6Ids(packId, connection, transaction);
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }

            // Each id is loaded through GetPU6Form, one set of queries per form, so every result
            // carries its person, profession, detail, periods and contributions.
            foreach (Int64 pu6Id in pu6Ids)
            {
                int serverPu6Id = (int)pu6Id;
                PU6DTO pu6DTO = GetPU6Form(serverPu6Id);
                // GetPU6Form returns null for an id that no longer has a row, and that null is
                // added as it is, keeping the result aligned with the id list.
                pu6DTOs.Add(pu6DTO);
            }

            return pu6DTOs;
        }

        /// <summary>
        /// вывод количества распакованных форм ПУ6
        /// </summary>
        /// <returns>количество форм</returns>
        public int GetCountUnpackPU6Forms()
        {
            int countPU6Forms = 0;
            using (SQLiteCommand cmd = new SQLiteCommand(selectCountUnpackPU6, BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // count(*) yields one non-null row, so this returns the number of forms
                        // with no pack, or 0 when there are none.
                        countPU6Forms = reader.IsDBNull(0) ? BaseDTO.GetNullValue(countPU6Forms) : reader.GetInt32(0);
                    }
                }
            }
            return countPU6Forms;
        }

        /// <summary>
        /// удаление формы ПУ-6 из БД
        /// </summary>
        /// <param name="pu6Id">идентификатор формы ПУ-6</param>
        public bool Remove(long pu6Id) 
        {
            SQLiteConnection connection = GetConnection();
            // The form row, its contributions and its activity periods are deleted in this one
            // transaction, so either all three go or none of them do.
            SQLiteTransaction transaction = connection.BeginTransaction();
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(deleteCommand, connection, transaction))
                {
                    cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64, BaseDTO.IsNullValue(pu6Id) ? DBNull.Value : (object)pu6Id));
                    // The delete's row count is not checked: an id with no row still commits and
                    // returns true.
                    cmd.ExecuteNonQuery();

                    //удаляем взносы и периоды
                    ContributionDB contributionDB = new ContributionDB();
                    contributionDB.DeleteContributions(pu6Id, connection, transaction);
                    ActivityPeriodDB activityPeriodDB = new ActivityPeriodDB();
                    activityPeriodDB.DeleteActivityPeriods(pu6Id, connection, transaction);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Errors are logged with the id, rolled back and turned into a false result rather
                // than thrown, unlike Save, which rethrows.
                Log.Error(string.Format("Ошибка при удалении формы ПУ-6! (pu6Id = {0})", pu6Id), ex);
                transaction.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Удаление формы ПУ6 с учетом транзакции на соединение
        /// </summary>
        /// <param name="pu6Id">идентификатор формы ПУ6</param>
        /// <param name="connection">соединение с БД</param>
        /// <param name="transaction">транзакция</param>
        public void Remove(long pu6Id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Runs the same three deletes as Remove(long) but inside the caller's transaction.
            // Exceptions propagate, and the caller decides whether to commit or roll back.
            using (SQLiteCommand cmd = new SQLiteCommand(deleteCommand, connection, transaction))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64, BaseDTO.IsNullValue(pu6Id) ? DBNull.Value : (object)pu6Id));
                cmd.ExecuteNonQuery();

                //удаляем взносы и периоды
                ContributionDB contributionDB = new ContributionDB();
                contributionDB.DeleteContributions(pu6Id, connection, transaction);
                ActivityPeriodDB activityPeriodDB = new ActivityPeriodDB();
                activityPeriodDB.DeleteActivityPeriods(pu6Id, connection, transaction);
            }
        }

        /// <summary>
        /// Установка пакета для формы ПУ6
        /// </summary>
        /// <param name="pu6Id">форма ПУ6</param>
        /// <param name="packId">пакет</param>
        /// <param name="conn">соединение</param>
        /// <param name="tx">транзакция</param>
        /// <returns>результат операции</returns>
        public bool SetPack(long pu6Id, long packId, SQLiteConnection conn, SQLiteTransaction tx)
        {
            int resultCount = -1;
            using (SQLiteCommand cmd = new SQLiteCommand(updateSetPackCommand, conn, tx))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64, BaseDTO.IsNullValue(pu6Id) ? DBNull.Value : (object)pu6Id));
                // A null-marker packId binds as NULL, which detaches the form from its pack, so
                // the unpacked queries above count it again.
                cmd.Parameters.Add(CreateInputParameter("@PU6PACKID", DbType.Int64, BaseDTO.IsNullValue(packId) ? DBNull.Value : (object)packId));

                resultCount = cmd.ExecuteNonQuery();
            }
            // True only when exactly one row changed. An unknown pu6Id changes 0 rows and gives
            // false without any exception, so callers must check the result.
            return resultCount == 1;
        }

        /// <summary>
        /// Установка плательщика для формы ПУ6
        /// </summary>
        /// <param name="pu6Id">форма ПУ6</param>
        /// <param name="payerId">плательщик</param>
        /// <param name="conn">соединение</param>
        /// <param name="tx">транзакция</param>
        /// <returns>результат операции</returns>
        public bool SetPayer(long pu6Id, int payerId, SQLiteConnection conn, SQLiteTransaction tx)
        {
            int resultCount = -1;
            using (SQLiteCommand cmd = new SQLiteCommand(updateSetPayerCommand, conn, tx))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6Id", DbType.Int64, BaseDTO.IsNullValue(pu6Id) ? DBNull.Value : (object)pu6Id));
                // A null-marker payerId binds as NULL and clears the form's payer.
                cmd.Parameters.Add(CreateInputParameter("@payerId", DbType.Int32, BaseDTO.IsNullValue(payerId) ? DBNull.Value : (object)payerId));

                resultCount = cmd.ExecuteNonQuery();
            }
            // As in SetPack, false means no row had this pu6Id; nothing is thrown for that case.
            return resultCount == 1;
        }

        /// <summary>
        /// проверка наличия операционой формы с определенным ФИО и КФ
        /// </summary>
        /// <param name="ensuranceNum">КФ</param>
        /// <param name="lastName">Фамилия</param>
        /// <param name="firstNameInitial">Имя</param>
        /// <param name="middleNameInitial">Отчество</param>
        /// <returns>есть ли такие формы</returns>
        public bool IsExistOperativeFormForPerson(string ensuranceNum, string lastName, string firstNameInitial, string middleNameInitial)
        {
            // Counts only unpacked forms whose ensurance number, last name and name initials match
            // the given person.
            using (SQLiteCommand cmd = new SQLiteCommand(selectCountOperativeFormWithPerson, GetConnection()))
            {
                // A null ensurance number binds as NULL, and ensuranceNum = NULL is never true in
                // SQL, so the method then returns false.
                cmd.Parameters.Add(CreateInputParameter("@EnsuranceNum", DbType.String, (ensuranceNum == null) ? DBNull.Value : (object)ensuranceNum));
                // Last names are wrapped in ifnull(...,'') on both sides, so null and empty count
                // as equal. First and middle names are compared on their first character only: an
                // initial А matches a stored FName of Анна, and a null initial matches a NULL or
                // empty name.
                cmd.Parameters.Add(CreateInputParameter("@LName", DbType.String, (lastName == null) ? DBNull.Value : (object)lastName));
                cmd.Parameters.Add(CreateInputParameter("@FNameInitial", DbType.String, (firstNameInitial == null) ? DBNull.Value : (object)firstNameInitial));
                cmd.Parameters.Add(CreateInputParameter("@MNameInitial", DbType.String, (middleNameInitial == null) ? DBNull.Value : (object)middleNameInitial));

                // ExecuteScalar returns the single count, and any count above zero gives true.
                int totalCount = Convert.ToInt32(cmd.ExecuteScalar());
                return totalCount == 0 ? false : true;
            }
        }

        /// <summary>
        /// формирование предварительного сплина
        /// </summary>
        /// <returns>список сгруппированных по типу пакетов</returns>
        public List<PackDTO> GetPreviewSplinOnPacks()
        {
            List<PackDTO> packs = null;
            // Groups every form in the table, with or without a pack, by type, year and quarter.
            // Each group yields one PackDTO with only PU6Count, PU6Type, Year and Quarter set;
            // three forms of one type, year and quarter give a single PackDTO with PU6Count 3.
            using (SQLiteCommand cmd = new SQLiteCommand(selectCountGroupByTypeYearQuarter, BaseDB.GetConnection()))
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    packs = new List<PackDTO>();
                    while (reader.Read())
                    {
                        PackDTO pack = new PackDTO();
                        pack.PU6Count = reader.IsDBNull(0) ? BaseDTO.GetNullValue(pack.PU6Count) : reader.GetInt32(0);
                        // Type text is parsed as in ParseReader, and NULL gives Undefined, so
                        // forms with no type form a group of their own.
                        pack.PU6Type = reader.IsDBNull(1) ? PU6Type.Undefined :  PU6TypeConverter.ToPU6Type(reader.GetString(1));
                        pack.Year = reader.IsDBNull(2) ? BaseDTO.GetNullValue(pack.Year) : reader.GetInt16(2);
                        pack.Quarter = reader.IsDBNull(3) ? BaseDTO.GetNullValue(pack.Quarter) : reader.GetInt16(3);
                        packs.Add(pack);
                    }
                }
            }
            // An empty list when the table has no forms.
            return packs;
        }

        /// <summary>
        /// получение тарифа для формы ПУ-6 по коду деятельности
        /// </summary>
        /// <param name="pu6DTO">форма ПУ-6</param>
        /// <returns>тариф</returns>
        public decimal GetTariff(PU6DTO pu6DTO)
        {
            ActivityTypeCodeDB activityTypeCodeDB = new ActivityTypeCodeDB();
            // Finds the activity type codes that ActivityTypeCodeDB returns for the form's
            // ActivityTypeCode.
            List<ActivityTypeCodeDTO> activityTypeCodes = activityTypeCodeDB.GetActivityTypeCodes(pu6DTO.ActivityTypeCode);
            // Stays BaseDTO.Decimal_NullValue when no code is found, or when several are found and
            // none of them fits either rule below.
            decimal tariff = BaseDTO.Decimal_NullValue;
            // A single code decides outright, whatever the form's own tariff or year.
            if (activityTypeCodes.Count == 1)
            {
                tariff = activityTypeCodes[0].Tariff;
            }
            else if (activityTypeCodes.Count > 1)
            {
                // With several codes, one whose tariff equals the form's current tariff wins
                // first, so an already valid tariff is kept. For example, codes with tariffs 1.0
                // and 2.0 and a form tariff of 2.0 give 2.0.
                ActivityTypeCodeDTO activityTypeCode = activityTypeCodes.FirstOrDefault(atc => atc.Tariff == pu6DTO.Tariff);
                if (activityTypeCode != null)
                {
                    tariff = activityTypeCode.Tariff;
                }
                else
                {
                    // Otherwise the first code, in list order, whose BeginDate year to
                    // RecExpireDate year range contains the form's year is used. Only years are
                    // compared, so a code ending in the form's year still counts.
                    activityTypeCode = activityTypeCodes.FirstOrDefault(atc => atc.BeginDate.Year <= pu6DTO.Year && atc.RecExpireDate.Year >= pu6DTO.Year);
                    if (activityTypeCode != null)
                    {
                        tariff = activityTypeCode.Tariff;
                    }
                }
            }
            // The result is not written to the DTO; the caller decides whether to apply it.
            return tariff;
        }
    }
}
