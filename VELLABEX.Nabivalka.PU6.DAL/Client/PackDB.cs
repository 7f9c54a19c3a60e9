/*
 * Reads, filters, deletes and bulk-saves rows of the SQLite table tblPU6Pack, turning each row
 * into a PackDTO through ParseReader. ParseReader reads columns by position, in the order used by
 * the three select strings. Reads run on the connection from GetConnection without a transaction.
 * Deletes and saves take an explicit connection and transaction, so a pack and its PU6 forms
 * change together or not at all. Deleting goes child-first: PU6DB removes each form id it returns
 * for the pack, and only then is the pack row deleted. Saving inserts each pack and then links its
 * forms to it through PU6DB, while FillPackWithInnerObjects attaches the payer, paid-period data
 * and forms to a pack that has already been read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using log4net;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Relies on the inherited GetConnection, CreateInputParameter and Log for every query.
    /// </summary>
    public class PackDB : BaseDB, IPackDB
    {
        /// <summary>
        /// Returns null when no row has the id, and only the first row is read. The payer is
        /// fetched from PayerDB with Int32.MinValue and attached to the pack, but forms are not
        /// loaded here; FillPackWithInnerObjects does that.
        /// </summary>
        public PackDTO GetPack(long packId)
        {
            PackDTO pack = null;
            using (var cmd = new SQLiteCommand(selectCommandByPackId, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PackId", DbType.Int64, packId));
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        VELLABEXPayerDTO payer = new PayerDB().GetPayer(Int32.MinValue);
                        pack = ParseReader(reader);
                        pack.Payer = payer;
                    }
                    return pack;
                }
            }
        }

        /// <summary>
        /// Reads the single count(*) value. If the reader yields no row the result stays 0, and a
        /// NULL in the column becomes the int null value from GetNullValue.
        /// </summary>
        public int GetCountPack()
        {
            int res = 0;
            using (var cmd = new SQLiteCommand(selectCountPack, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                        res = reader.IsDBNull(0) ? res.GetNullValue() : reader.GetInt32(0);
                    return res;
                }
            }
        }

        /// <summary>
        /// Loads every pack row in the order SQLite returns them, since the query has no order by.
        /// One payer object is fetched once from PayerDB with Int32.MinValue and assigned to all
        /// packs, so every pack in the list refers to that same instance.
        /// </summary>
        public List<PackDTO> GetAllPacks()
        {
            List<PackDTO> res = new List<PackDTO>();
            using (var cmd = new SQLiteCommand(selectCommand, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    res = new List<PackDTO>();
                    VELLABEXPayerDTO payer = new PayerDB().GetPayer(Int32.MinValue);
                    while (reader.Read())
                    {
                        PackDTO pack = ParseReader(reader);
                        pack.Payer = payer;
                        res.Add(pack);
                    }
                    return res;
                }
            }
        }

        /// <summary>
        /// Builds the query by appending one "and" clause for each criterion that is set: a
        /// positive number, a type above Undefined, or a non-empty string. Unset criteria add
        /// nothing, so passing zeros, Undefined and empty strings returns every pack. The left join
        /// on tblPU6 makes form fields filterable, and select distinct stops a pack that matches
        /// through several forms from appearing more than once. Unlike GetAllPacks, no payer is
        /// attached.
        /// </summary>
        public List<PackDTO> GetPacksByFilter(int year, int quarter, PU6Type pu6Type, long packNum, string lastName, string ensuranceNum, string activityTypeCode, decimal tariff)
        {
            StringBuilder commandTxt = new StringBuilder(selectCommandByFilter);
            // ifnull on both sides lets a NULL Year in the row compare as -1. This clause is only
            // added for year > 0, so such rows never match.
            if (year > 0)
                commandTxt.Append(" and (ifnull(p.Year, -1) = ifnull(@Year, -1)) ");
            if (quarter > 0)
                commandTxt.Append(" and (ifnull(p.Quarter, -1) = ifnull(@Quarter, -1)) ");
            if (pu6Type > PU6Type.Undefined)
                commandTxt.Append(" and (p.PU6Type = @PU6Type) ");
            if (packNum > 0)
                commandTxt.Append(" and (ifnull(p.PackNum, -1) = ifnull(@PackNum, -1)) ");
            // Ё is replaced by Е in both the column and the pattern, so a search for "Ёлкин" also
            // finds "Елкин", and the other way round.
            if (!string.IsNullOrEmpty(lastName))
                commandTxt.Append(" and (REPLACE(f.LName,'Ё','Е') LIKE REPLACE(@LName,'Ё','Е')) ");
            if (!string.IsNullOrEmpty(ensuranceNum))
                commandTxt.Append(" and (f.EnsuranceNum LIKE @EnsuranceNum) ");
            if (!string.IsNullOrEmpty(activityTypeCode))
                commandTxt.Append(" and (f.ActivityTypeCode LIKE @ActivityTypeCode) ");
            if (tariff > 0)
                commandTxt.Append(" and (f.Tariff = @Tariff) ");

            List<PackDTO> pus6Packs = new List<PackDTO>();
            using (var cmd = new SQLiteCommand(commandTxt.ToString(), GetConnection()))
            {
                // Every parameter except @PU6Type is bound whether or not its clause was appended.
                // @PU6Type is bound only together with its clause, converted to its stored text by
                // PU6TypeConverter.ToStr.
                cmd.Parameters.Add(CreateInputParameter("@Year", DbType.Int32, year));
                cmd.Parameters.Add(CreateInputParameter("@Quarter", DbType.Int32, quarter));
                if (pu6Type > PU6Type.Undefined)
                    cmd.Parameters.Add(CreateInputParameter("@PU6Type", DbType.String, PU6TypeConverter.ToStr(pu6Type)));
                cmd.Parameters.Add(CreateInputParameter("@PackNum", DbType.Int64, packNum));
                // The trailing % turns each text filter into a prefix match: lastName "Ив" becomes
                // "Ив%" and matches "Иванов" as well as "Ивлев". An empty or null string gives
                // just "%", but in that case no clause refers to it.
                cmd.Parameters.Add(CreateInputParameter("@LName", DbType.String, lastName + "%"));
                cmd.Parameters.Add(CreateInputParameter("@EnsuranceNum", DbType.String, ensuranceNum + "%"));
                cmd.Parameters.Add(CreateInputParameter("@ActivityTypeCode", DbType.String, activityTypeCode + "%"));
                // Tariff is compared for exact equality, not as a prefix or a range.
                cmd.Parameters.Add(CreateInputParameter("@Tariff", DbType.Decimal, tariff));
                using (var reader = cmd.ExecuteReader())
                {
                    pus6Packs = new List<PackDTO>();
                    while (reader.Read())
                    {
                        PackDTO pus6Pack = ParseReader(reader);
                        pus6Packs.Add(pus6Pack);
                    }
                    return pus6Packs;
                }
            }
        }

        /// <summary>
        /// Wraps the transactional overload. On any exception it logs the pack id, rolls the
        /// transaction back and returns false, so callers get a status instead of the exception.
        /// </summary>
        public bool RemovePack(long packId)
        {
            var conn = GetConnection();
            SQLiteTransaction tx = conn.BeginTransaction();
            try
            {
                // Forms and the pack row are deleted under this one transaction, so a rollback
                // restores both.
                RemovePack(packId, conn, tx);
                tx.Commit();
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Ошибка при удалении пачки! (packId = {0})", packId), e);
                tx.Rollback();
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Works inside the caller's transaction and neither commits nor rolls back. Each form is
        /// removed before the pack row, so the pack is deleted only after all its forms. If a step
        /// fails midway, the exception reaches the caller, which decides on the rollback.
        /// </summary>
        public void RemovePack(long packId, SQLiteConnection conn, SQLiteTransaction tx)
        {
            PU6DB pu6DB = new PU6DB();
            List<long> pu6Ids = pu6DB.GetPU6Ids(packId, conn, tx);
            foreach (var pu6Id in pu6Ids)
            {
                pu6DB.Remove(pu6Id, conn, tx);
            }

            using (SQLiteCommand cmd = new SQLiteCommand(deleteCommand, conn, tx))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PackId", DbType.Int64, packId));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Unlike RemovePack, failures are not logged or turned into a return value. The
        /// transaction is rolled back and the exception is rethrown.
        /// </summary>
        public void RemoveAllPacks()
        {
            var conn = GetConnection();
            SQLiteTransaction tx = conn.BeginTransaction();
            try
            {
                RemoveAllPacks(conn, tx);
                tx.Commit();
            }
            catch(Exception)
            {
                tx.Rollback();
                throw;
            }            
        }

        /// <summary>
        /// All pack ids are read through GetAllPackIds, on its own command and outside tx, before
        /// any delete runs. Each id is then removed within tx through RemovePack, forms first.
        /// </summary>
        public void RemoveAllPacks(SQLiteConnection conn, SQLiteTransaction tx)
        {
            var packIds = GetAllPackIds();
            foreach (var packId in packIds)
            {
                RemovePack(packId, conn, tx);
            }
        }
        
        /// <summary>
        /// Returns ids in the order SQLite yields them, because selectPackIds has no order by.
        /// </summary>
        public List<long> GetAllPackIds()
        {
            using (var cmd = new SQLiteCommand(selectPackIds, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    var list = new List<long>();

                    while (reader.Read())
                    {
                        long packId = reader.GetInt64(0);
                        list.Add(packId);
                    }

                    return list;
                }
            }          
        }

        /// <summary>
        /// Returns pack numbers in ascending order, as the query sorts them. Each value is read as
        /// decimal and cast to long, the same way ParseReader reads PackNum.
        /// </summary>
        public List<long> GetAllPackNums()
        {
            using (var cmd = new SQLiteCommand(selectPackNums, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    List<long> packNums = new List<long>();
                    while (reader.Read())
                    {
                        long packNum = (long)reader.GetDecimal(0);
                        packNums.Add(packNum);
                    }
                    return packNums;
                }
            }
        }

        /// <summary>
        /// max over an empty table yields one row holding NULL, which becomes 0; for packs numbered
        /// 3, 7 and 12 the result is 12. The query returns a single row, so the loop body runs
        /// once.
        /// </summary>
        public long GetMaxPackNum()
        {
            long packNum = 0;
            using (var cmd = new SQLiteCommand(selectMaxPackNum, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        packNum = reader.IsDBNull(0) ? 0 : (long)reader.GetDecimal(0);
                    }
                    return packNum;
                }
            }
        }

        /// <summary>
        /// Same pattern as GetMaxPackNum, but the id column is read as Int64. An empty table gives
        /// 0, and stored ids 1, 2 and 5 give 5.
        /// </summary>
        public long GetMaxPU6PackId()
        {
            long packId = 0;
            using (var cmd = new SQLiteCommand(selectMaxPU6PackId, GetConnection()))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        packId = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                    }
                    return packId;
                }
            }
        }

        /// <summary>
        /// count(*) yields one row, and the result is true when at least one pack has that number.
        /// Duplicate numbers therefore also count as existing.
        /// </summary>
        public bool IsExistPack(long packNum)
        {
            bool res = false;
            using (var cmd = new SQLiteCommand(isExistPackNumCommand, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@PackNum", DbType.Int64, packNum));
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.GetInt32(0) > 0)
                            res = true;
                        else
                            res = false;
                    }
                    return res;
                }
            }
        }

        /// <summary>
        /// These select strings list the same 17 columns in the same order, and ParseReader reads
        /// them by position. Adding or reordering a column here needs the same change in
        /// ParseReader and in the other two select strings.
        /// </summary>
        public static string selectCommand = "select PU6PACKID, PACKNUM, PAYERID, UNN, PAYERNAME, " +
            "PU6TYPE, YEAR, QUARTER, PAYMENTSUM, CONTRIBUTIONSUM, CONTRIBUTION, PU6COUNT, " +
            "CREATIONDATE, PAYEDYEAR, ASURPAIDMONTH1, ASURPAIDMONTH2, ASURPAIDMONTH3 from tblPU6Pack;";

        public static string selectCommandByPackId = "select PU6PACKID, PACKNUM, PAYERID, UNN, PAYERNAME, " +
            "PU6TYPE, YEAR, QUARTER, PAYMENTSUM, CONTRIBUTIONSUM, CONTRIBUTION, PU6COUNT, " +
            "CREATIONDATE, PAYEDYEAR, ASURPAIDMONTH1, ASURPAIDMONTH2, ASURPAIDMONTH3 from tblPU6Pack where PU6PackId = @PU6PackId;";

        /// <summary>
        /// The trailing where (1=1) lets GetPacksByFilter append each criterion as " and (...)"
        /// without tracking whether it is the first one. Pack columns carry the p. prefix because
        /// tblPU6 is joined as f.
        /// </summary>
        public static string selectCommandByFilter = "select distinct p.PU6PACKID, p.PACKNUM, p.PAYERID, p.UNN, p.PAYERNAME, " +
            "p.PU6TYPE, p.YEAR, p.QUARTER, p.PAYMENTSUM, " +
            "p.CONTRIBUTIONSUM, p.CONTRIBUTION, p.PU6COUNT,  p.CREATIONDATE, p.PAYEDYEAR, p.ASURPAIDMONTH1, p.ASURPAIDMONTH2, p.ASURPAIDMONTH3 " +
            "from tblPU6Pack as p left join tblPU6 as f on p.PU6PackId = f.PU6PackId where (1=1) ";

        /// <summary>
        /// PU6PACKID is written explicitly, so the id comes from the DTO and is not generated by
        /// this statement.
        /// </summary>
        public static string insertCommand = "insert into tblPU6Pack " +
            "(PU6PACKID, PACKNUM, PAYERID, UNN, PAYERNAME, PU6TYPE, YEAR, QUARTER, PAYMENTSUM, " +
            "CONTRIBUTIONSUM, CONTRIBUTION, PU6COUNT, CREATIONDATE, PAYEDYEAR, ASURPAIDMONTH1, ASURPAIDMONTH2, ASURPAIDMONTH3) " +
            "values(@PU6PACKID, @PACKNUM, @PAYERID, @UNN, @PAYERNAME, @PU6TYPE, @YEAR, @QUARTER, @PAYMENTSUM, " +
            "@CONTRIBUTIONSUM, @CONTRIBUTION, @PU6COUNT, @CREATIONDATE, @PAYEDYEAR, @ASURPAIDMONTH1, @ASURPAIDMONTH2, @ASURPAIDMONTH3);";

        /// <summary>
        /// Matched on PU6PACKID, and every other column is overwritten, with NULL wherever the DTO
        /// field holds its null value.
        /// </summary>
        public static string updateCommand = "update tblPU6Pack set PACKNUM = @PACKNUM, PAYERID = @PAYERID, UNN = @UNN, PAYERNAME = @PAYERNAME," +
            "PU6TYPE = @PU6TYPE, YEAR = @YEAR, QUARTER = @QUARTER, PAYMENTSUM = @PAYMENTSUM, " +
            "CONTRIBUTIONSUM = @CONTRIBUTIONSUM, CONTRIBUTION = @CONTRIBUTION, " +
            "PU6COUNT = @PU6COUNT,  CREATIONDATE = @CREATIONDATE, PAYEDYEAR = @PAYEDYEAR, ASURPAIDMONTH1 = @ASURPAIDMONTH1," +
            "ASURPAIDMONTH2 = @ASURPAIDMONTH2, ASURPAIDMONTH3 = @ASURPAIDMONTH3 where PU6PackId = @PU6PACKID;";

        /// <summary>
        /// Holds the same query text as selectMaxPU6PackId.
        /// </summary>
        public static string getIncrementPU6PackId = "select max(PU6PackId) from tblPU6Pack;";

        public static string deleteCommand = "delete from tblPU6Pack where PU6PackId = @PU6PackId;";

        public static string isExistPackIdCommand = "select count(*) from tblPU6Pack where PU6PackId = @PU6PackId;";

        public static string isExistPackNumCommand = "select count(*) from tblPU6Pack where PackNum = @PackNum;";

        public static string selectPackNums = "select PackNum from tblPU6Pack order by PackNum;";

        public static string selectPackIds = "select pu6PackId from tblPU6Pack";

        public static string selectMaxPackNum = "select max(PackNum) from tblPU6Pack;";

        public static string selectMaxPU6PackId = "select max(PU6PackId) from tblPU6Pack;";

        public static string selectCountPack = "select count(*) from tblPU6Pack;";

        /// <summary>
        /// Each DTO field that reports IsNullValue is written as DBNull, so unset values are stored
        /// as SQL NULL; ParseReader turns NULL back into the field's null value with GetNullValue.
        /// A type of Undefined is stored as NULL in the same way. The parameter names must match
        /// those in insertCommand.
        /// </summary>
        static void Insert(PackDTO pack, SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(insertCommand, conn, tx))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PACKID", DbType.Int64, pack.PU6PackId.IsNullValue() ? DBNull.Value : (object)pack.PU6PackId));
                cmd.Parameters.Add(CreateInputParameter("@PACKNUM", DbType.Int64, pack.PackNum.IsNullValue() ? DBNull.Value : (object)pack.PackNum));
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32, pack.PayerId.IsNullValue() ? DBNull.Value : (object)pack.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@UNN", DbType.String, !pack.UNN.IsNullValue() ? (object)pack.UNN : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PAYERNAME", DbType.String, !pack.PayerName.IsNullValue() ? (object)pack.PayerName : DBNull.Value));
                // Undefined is written as NULL, and ParseReader maps NULL back to Undefined.
                cmd.Parameters.Add(CreateInputParameter("@PU6TYPE", DbType.String, pack.PU6Type != PU6Type.Undefined ? (object)PU6TypeConverter.ToStr(pack.PU6Type) : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, pack.Year.IsNullValue() ? DBNull.Value : (object)pack.Year));
                cmd.Parameters.Add(CreateInputParameter("@QUARTER", DbType.Int32, pack.Quarter.IsNullValue() ? DBNull.Value : (object)pack.Quarter));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal, pack.PaymentSum.IsNullValue() ? DBNull.Value : (object)pack.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal, pack.ContributionSum.IsNullValue() ? DBNull.Value : (object)pack.ContributionSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTION", DbType.Decimal, pack.Contribution.IsNullValue() ? DBNull.Value : (object)pack.Contribution));
                cmd.Parameters.Add(CreateInputParameter("@PU6COUNT", DbType.Int32, pack.PU6Count.IsNullValue() ? DBNull.Value : (object)pack.PU6Count));
                cmd.Parameters.Add(CreateInputParameter("@CREATIONDATE", DbType.DateTime, pack.CreationDate.IsNullValue() ? DBNull.Value : (object)pack.CreationDate));
                cmd.Parameters.Add(CreateInputParameter("@PAYEDYEAR", DbType.Decimal, pack.PayedYear.IsNullValue() ? DBNull.Value : (object)pack.PayedYear));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH1", DbType.Decimal, pack.ASURPaidMonth1.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth1));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH2", DbType.Decimal, pack.ASURPaidMonth2.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth2));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH3", DbType.Decimal, pack.ASURPaidMonth3.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth3));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binds the same parameters as Insert. A pack id with no matching row updates nothing, and
        /// ExecuteNonQuery raises no error for zero affected rows.
        /// </summary>
        static void Update(PackDTO pack, SQLiteConnection conn, SQLiteTransaction tx)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(updateCommand, conn, tx))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6PACKID", DbType.Int64, pack.PU6PackId.IsNullValue() ? DBNull.Value : (object)pack.PU6PackId));
                cmd.Parameters.Add(CreateInputParameter("@PACKNUM", DbType.Int64, pack.PackNum.IsNullValue() ? DBNull.Value : (object)pack.PackNum));
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32, pack.PayerId.IsNullValue() ? DBNull.Value : (object)pack.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@UNN", DbType.String, !pack.UNN.IsNullValue() ? (object)pack.UNN : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PAYERNAME", DbType.String, !pack.PayerName.IsNullValue() ? (object)pack.PayerName : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@PU6TYPE", DbType.String, pack.PU6Type != PU6Type.Undefined ? (object)PU6TypeConverter.ToStr(pack.PU6Type) : DBNull.Value));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32, pack.Year.IsNullValue() ? DBNull.Value : (object)pack.Year));
                cmd.Parameters.Add(CreateInputParameter("@QUARTER", DbType.Int32, pack.Quarter.IsNullValue() ? DBNull.Value : (object)pack.Quarter));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal, pack.PaymentSum.IsNullValue() ? DBNull.Value : (object)pack.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal, pack.ContributionSum.IsNullValue() ? DBNull.Value : (object)pack.ContributionSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTION", DbType.Decimal, pack.Contribution.IsNullValue() ? DBNull.Value : (object)pack.Contribution));
                cmd.Parameters.Add(CreateInputParameter("@PU6COUNT", DbType.Int32, pack.PU6Count.IsNullValue() ? DBNull.Value : (object)pack.PU6Count));
                cmd.Parameters.Add(CreateInputParameter("@CREATIONDATE", DbType.DateTime, pack.CreationDate.IsNullValue() ? DBNull.Value : (object)pack.CreationDate));
                cmd.Parameters.Add(CreateInputParameter("@PAYEDYEAR", DbType.Decimal, pack.PayedYear.IsNullValue() ? DBNull.Value : (object)pack.PayedYear));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH1", DbType.Decimal, pack.ASURPaidMonth1.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth1));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH2", DbType.Decimal, pack.ASURPaidMonth2.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth2));
                cmd.Parameters.Add(CreateInputParameter("@ASURPAIDMONTH3", DbType.Decimal, pack.ASURPaidMonth3.IsNullValue() ? DBNull.Value : (object)pack.ASURPaidMonth3));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads columns 0 to 16 by position, in the order of the select strings. A NULL column
        /// gives the field's null value, and a NULL type gives Undefined. PackNum is read as
        /// decimal and cast to long, so a stored 15.0 comes back as 15. Year and Quarter are read
        /// with GetInt16.
        /// </summary>
        static PackDTO ParseReader(SQLiteDataReader reader)
        {
            PackDTO pus6Pack = new PackDTO();
            pus6Pack.PU6PackId = reader.IsDBNull(0) ? pus6Pack.PU6PackId.GetNullValue() : reader.GetInt64(0);
            pus6Pack.PackNum = reader.IsDBNull(1) ? pus6Pack.PackNum.GetNullValue() : (long)reader.GetDecimal(1);
            pus6Pack.PayerId = reader.IsDBNull(2) ? pus6Pack.PayerId.GetNullValue() : reader.GetInt32(2);
            pus6Pack.UNN = reader.IsDBNull(3) ? pus6Pack.UNN.GetNullValue() : reader.GetString(3);
            pus6Pack.PayerName = reader.IsDBNull(4) ? pus6Pack.PayerName.GetNullValue() : reader.GetString(4);
            pus6Pack.PU6Type = reader.IsDBNull(5) ? PU6Type.Undefined : PU6TypeConverter.ToPU6Type(reader.GetString(5));
            pus6Pack.Year = reader.IsDBNull(6) ? pus6Pack.Year.GetNullValue() : reader.GetInt16(6);
            pus6Pack.Quarter = reader.IsDBNull(7) ? pus6Pack.Quarter.GetNullValue() : reader.GetInt16(7);
            pus6Pack.PaymentSum = reader.IsDBNull(8) ? pus6Pack.PaymentSum.GetNullValue() : reader.GetDecimal(8);
            pus6Pack.ContributionSum = reader.IsDBNull(9) ? pus6Pack.ContributionSum.GetNullValue() : reader.GetDecimal(9);
            pus6Pack.Contribution = reader.IsDBNull(10) ? pus6Pack.Contribution.GetNullValue() : reader.GetDecimal(10);
            pus6Pack.PU6Count = reader.IsDBNull(11) ? pus6Pack.PU6Count.GetNullValue() : reader.GetInt32(11);
            pus6Pack.CreationDate = reader.IsDBNull(12) ? pus6Pack.CreationDate.GetNullValue() : reader.GetDateTime(12);
            pus6Pack.PayedYear = reader.IsDBNull(13) ? pus6Pack.PayedYear.GetNullValue() : reader.GetDecimal(13);
            pus6Pack.ASURPaidMonth1 = reader.IsDBNull(14) ? pus6Pack.ASURPaidMonth1.GetNullValue() : reader.GetDecimal(14);
            pus6Pack.ASURPaidMonth2 = reader.IsDBNull(15) ? pus6Pack.ASURPaidMonth2.GetNullValue() : reader.GetDecimal(15);
            pus6Pack.ASURPaidMonth3 = reader.IsDBNull(16) ? pus6Pack.ASURPaidMonth3.GetNullValue() : reader.GetDecimal(16);
            return pus6Pack;
        }

        /// <summary>
        /// Fetches the payer with Int32.MinValue and then loads the pack's forms through PU6DB by
        /// PU6PackId, so the pack must already carry its id. Each form gets the same payer object
        /// before PU6DB fills that form's own inner objects.
        /// </summary>
        public void FillPackWithInnerObjects(PackDTO pack)
        {
            pack.Payer = new PayerDB().GetPayer(Int32.MinValue);

            // Paid-period data is filled only for packs of type Initial; other types keep whatever was
            // stored.
            if (pack.PU6Type == PU6Type.Initial)
            {
                FillAsurPaidData(pack);
            }

            PU6DB pu6DB = new PU6DB();
            pack.PU6Forms = pu6DB.GetPU6Forms(pack.PU6PackId);
            if (pack.PU6Forms.Count > 0)
            {
                foreach (var pu6Form in pack.PU6Forms)
                {
                    pu6Form.Payer = pack.Payer;
                    pu6DB.FillPU6FormWithInnerObjects(pu6Form);
                }
            }
        }

        /// <summary>
        /// Only fields equal to decimal.MinValue are replaced, using the record for the pack's Year
        /// and Quarter. For example, with PayedYear set and Month2 at decimal.MinValue, only
        /// ASURPaidMonth2 takes the record's Month2. When no field equals decimal.MinValue, no
        /// lookup is made.
        /// </summary>
        void FillAsurPaidData(PackDTO pack)
        {
            if (pack.PayedYear == decimal.MinValue || pack.ASURPaidMonth1 == decimal.MinValue
                || pack.ASURPaidMonth2 == decimal.MinValue || pack.ASURPaidMonth3 == decimal.MinValue)
            {
                ASURPaidDB asurPaidDB = new ASURPaidDB();
                var record = asurPaidDB.GetASURPaidRecordByYearQuarter(pack.Year, pack.Quarter);
                pack.PayedYear = (pack.PayedYear == decimal.MinValue ? record.PayedYear : pack.PayedYear);
                pack.ASURPaidMonth1 = (pack.ASURPaidMonth1 == decimal.MinValue ? record.Month1 : pack.ASURPaidMonth1);
                pack.ASURPaidMonth2 = (pack.ASURPaidMonth2 == decimal.MinValue ? record.Month2 : pack.ASURPaidMonth2);
                pack.ASURPaidMonth3 = (pack.ASURPaidMonth3 == decimal.MinValue ? record.Month3 : pack.ASURPaidMonth3);
            }
        }

        /// <summary>
        /// Runs in one transaction: each pack is inserted, and then each of its forms is linked to
        /// the pack's PU6PackId and PayerId. Any failure rolls back every pack in the batch and
        /// rethrows. Each pack's PU6PackId must be set beforehand, because the forms are linked by
        /// it, and PU6Forms must not be null, because it is enumerated.
        /// </summary>
        public void SavePacks(List<PackDTO> packs)
        {
            var pu6DB = new PU6DB();
            var conn = GetConnection();
            using (var tx = conn.BeginTransaction())
            {
                try
                {
                    foreach (var pack in packs)
                    {
                        Insert(pack, conn, tx);

                        foreach (var pu6 in pack.PU6Forms)
                        {
                            // Each form is linked by its PU6Id inside the same transaction, so the
                            // links are rolled back together with the pack inserts.
                            pu6DB.SetPack(pu6.PU6Id, pack.PU6PackId, conn, tx);
                            pu6DB.SetPayer(pu6.PU6Id, pack.PayerId, conn, tx);
                        }
                    }
                    tx.Commit();
                    // Commit has already run when this return leaves the using block, and the
                    // transaction is then disposed.
                    return;
                }
                catch (Exception)
                {
                    tx.Rollback();
                    throw;
                }
            }
        }
    }
}
