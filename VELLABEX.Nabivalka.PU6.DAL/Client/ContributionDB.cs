/*
 * Stores and loads contribution rows of tblPU6Contribution, each tied to a parent PU6 record
 * through PU6Id. Reads use the connection from GetConnection in BaseDB. Writes take the caller's
 * connection and transaction, so several deletes and inserts can commit or roll back together. On
 * the way in, fields that BaseDTO.IsNullValue reports as null are bound as DBNull. On the way out,
 * database NULLs become the values that BaseDTO.GetNullValue returns, so empty fields map to NULL
 * in both directions.
 */
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class ContributionDB :BaseDB
    {
        /// <summary>
        /// The column order here is the contract with ParseReader, which reads by ordinal 0 to 8,
        /// so adding or reordering columns means changing both.
        /// </summary>
        public static string selectCommandByPU6Id = @"select PU6CID, PU6ID, PUPID, PAYERID, YEAR, MONTH, 
            PAYMENTSUM, CONTRIBUTIONSUM, TARIFF from tblPU6Contribution where PU6Id = @PU6Id;";
        public static string insertCommand = @"insert into tblPU6Contribution (PU6CID, PU6ID, PUPID, PAYERID, YEAR, MONTH, 
            PAYMENTSUM, CONTRIBUTIONSUM, TARIFF) 
            values (@PU6CID, @PU6ID, @PUPID, @PAYERID, @YEAR, @MONTH,  
            @PAYMENTSUM, @CONTRIBUTIONSUM, @TARIFF);";
        public static string updateCommand = @"update tblPU6Contribution set PU6ID = @PU6ID, 
            PUPID = @PUPID, PAYERID = @PAYERID, YEAR = @YEAR, MONTH = @MONTH, 
            PAYMENTSUM = @PAYMENTSUM, CONTRIBUTIONSUM = @CONTRIBUTIONSUM, TARIFF = @TARIFF 
            where PU6CID = @PU6CID;";
        public static string deleteCommand = @"delete from tblPU6Contribution where PU6CID = @PU6CId;";
        public static string isExistContribution = @"select count(*) from tblPU6Contribution where PU6CId = @PU6CId";
        /// <summary>
        /// On an empty table max returns NULL rather than a row-less result, which SaveContribution
        /// turns into 0.
        /// </summary>
        public static string getMaxPU6CIdCommand = @"select max(PU6CId) from tblPU6Contribution;";
        /// <summary>
        /// Removes every contribution row of one PU6 record at once, whatever their PU6CId values.
        /// </summary>
        public static string deleteContributionsByPU6Id = @"delete from tblPU6Contribution where PU6Id = @PU6Id;";

        /// <summary>
        /// Returns every contribution of the given PU6 record, or an empty list when none match;
        /// with no ORDER BY the row order is whatever SQLite yields.
        /// </summary>
        public List<ContributionDTO> GetContributions(long pu6Id)
        {
            List<ContributionDTO> contributions = new List<ContributionDTO>();

            using (SQLiteCommand cmd = new SQLiteCommand(selectCommandByPU6Id, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6Id", System.Data.DbType.Int64, pu6Id));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ContributionDTO contribution = ParseReader(reader);
                        contributions.Add(contribution);
                    }
                }
            }

            return contributions;
        }

        /// <summary>
        /// Assigns the next key as max(PU6CId) + 1, writes the row in the caller's transaction and
        /// returns the same DTO instance with PU6CId overwritten. The max is read through that
        /// transaction, so it sees rows inserted earlier in it.
        /// </summary>
        public ContributionDTO SaveContribution(ContributionDTO contributionDTO,
            SQLiteConnection connection, SQLiteTransaction transaction)
        {
            long maxId = 0;
            using (SQLiteCommand cmd = new SQLiteCommand(getMaxPU6CIdCommand, connection, transaction))
            {
                using (SQLiteDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        // The aggregate yields exactly one row; a NULL there means the table is
                        // empty.
                        maxId = r.IsDBNull(0) ? 0 : r.GetInt64(0);
                    }
            }
            // If the largest stored key is 41, the new row gets 42; on an empty table it gets 1.
            contributionDTO.PU6CId = maxId + 1;

            InsertContribution(contributionDTO, connection, transaction);

            return contributionDTO;
        }

        /// <summary>
        /// PU6CId must already be set, since it is bound like every other column. Each of the nine
        /// properties is bound as DBNull when BaseDTO.IsNullValue reports it null, so those columns
        /// are stored as NULL.
        /// </summary>
        private void InsertContribution(ContributionDTO contribution, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(insertCommand, connection, transaction))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6CID", DbType.Int64,
                    BaseDTO.IsNullValue(contribution.PU6CId) ? DBNull.Value : (object)contribution.PU6CId));
                cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64,
                    BaseDTO.IsNullValue(contribution.PU6Id) ? DBNull.Value : (object)contribution.PU6Id));
                cmd.Parameters.Add(CreateInputParameter("@PUPID", DbType.Int64,
                    BaseDTO.IsNullValue(contribution.PUPId) ? DBNull.Value : (object)contribution.PUPId));
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.PayerId) ? DBNull.Value : (object)contribution.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.Year) ? DBNull.Value : (object)contribution.Year));
                cmd.Parameters.Add(CreateInputParameter("@MONTH", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.Month) ? DBNull.Value : (object)contribution.Month));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal,
                    BaseDTO.IsNullValue(contribution.PaymentSum) ? DBNull.Value : (object)contribution.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal,
                    BaseDTO.IsNullValue(contribution.ContributionSum) ? DBNull.Value : (object)contribution.ContributionSum));
                // PaymentSum, ContributionSum and Tariff are bound as decimals.
                cmd.Parameters.Add(CreateInputParameter("@TARIFF", DbType.Decimal, BaseDTO.IsNullValue(contribution.Tariff) ? DBNull.Value : (object)contribution.Tariff));

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Overwrites all eight non-key columns of the row whose PU6CId matches, so any property
        /// left at its null value clears that column. The affected-row count from ExecuteNonQuery
        /// is ignored, so a missing row changes nothing and raises no error.
        /// </summary>
        private void UpdateContribution(ContributionDTO contribution, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(updateCommand, connection, transaction))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6CID", DbType.Int64,
                   BaseDTO.IsNullValue(contribution.PU6CId) ? DBNull.Value : (object)contribution.PU6CId));
                cmd.Parameters.Add(CreateInputParameter("@PU6ID", DbType.Int64,
                    BaseDTO.IsNullValue(contribution.PU6Id) ? DBNull.Value : (object)contribution.PU6Id));
                cmd.Parameters.Add(CreateInputParameter("@PUPID", DbType.Int64,
                    BaseDTO.IsNullValue(contribution.PUPId) ? DBNull.Value : (object)contribution.PUPId));
                cmd.Parameters.Add(CreateInputParameter("@PAYERID", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.PayerId) ? DBNull.Value : (object)contribution.PayerId));
                cmd.Parameters.Add(CreateInputParameter("@YEAR", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.Year) ? DBNull.Value : (object)contribution.Year));
                cmd.Parameters.Add(CreateInputParameter("@MONTH", DbType.Int32,
                    BaseDTO.IsNullValue(contribution.Month) ? DBNull.Value : (object)contribution.Month));
                cmd.Parameters.Add(CreateInputParameter("@PAYMENTSUM", DbType.Decimal,
                    BaseDTO.IsNullValue(contribution.PaymentSum) ? DBNull.Value : (object)contribution.PaymentSum));
                cmd.Parameters.Add(CreateInputParameter("@CONTRIBUTIONSUM", DbType.Decimal,
                    BaseDTO.IsNullValue(contribution.ContributionSum) ? DBNull.Value : (object)contribution.ContributionSum));
                cmd.Parameters.Add(CreateInputParameter("@TARIFF", DbType.Int32, BaseDTO.IsNullValue(contribution.Tariff) ? DBNull.Value : (object)contribution.Tariff));

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction, so the deletion is undone if that transaction
        /// rolls back.
        /// </summary>
        public void DeleteContributions(long pu6Id, SQLiteConnection con, SQLiteTransaction transaction)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(deleteContributionsByPU6Id, con, transaction))
            {
                cmd.Parameters.Add(CreateInputParameter("@PU6Id", DbType.Int64, pu6Id));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds one DTO from the current reader row. Each column is mapped by its ordinal in
        /// selectCommandByPU6Id, and IsDBNull is checked first because the typed getters cannot
        /// read NULL.
        /// </summary>
        private ContributionDTO ParseReader(SQLiteDataReader reader)
        {
            ContributionDTO contribution = new ContributionDTO();
            // The property's current value is passed to BaseDTO.GetNullValue, so the null value
            // for a NULL column comes from that call rather than from the reader.
            contribution.PU6CId = reader.IsDBNull(0) ? BaseDTO.GetNullValue(contribution.PU6CId) : reader.GetInt64(0);
            contribution.PU6Id = reader.IsDBNull(1) ? BaseDTO.GetNullValue(contribution.PU6Id) : reader.GetInt64(1);
            contribution.PUPId = reader.IsDBNull(2) ? BaseDTO.GetNullValue(contribution.PUPId) : reader.GetInt64(2);
            contribution.PayerId = reader.IsDBNull(3) ? BaseDTO.GetNullValue(contribution.PayerId) : reader.GetInt32(3);
            // Year and Month are read with GetInt16, while the writes bind them as Int32.
            contribution.Year = reader.IsDBNull(4) ? BaseDTO.GetNullValue(contribution.Year) : reader.GetInt16(4);
            contribution.Month = reader.IsDBNull(5) ? BaseDTO.GetNullValue(contribution.Month) : reader.GetInt16(5);
            contribution.PaymentSum = reader.IsDBNull(6) ? BaseDTO.GetNullValue(contribution.PaymentSum) : reader.GetDecimal(6);
            contribution.ContributionSum = reader.IsDBNull(7) ? BaseDTO.GetNullValue(contribution.ContributionSum) : reader.GetDecimal(7);
            contribution.Tariff = reader.IsDBNull(8) ? BaseDTO.GetNullValue(contribution.Tariff) : reader.GetDecimal(8);
            return contribution;
        }
    }
}
