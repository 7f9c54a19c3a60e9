/*
 * Divides the money amounts stored in a SQLite database by 10000, rounds them to two decimals, and
 * then rebuilds the totals that depend on them. PerformDeno runs every step on one transaction.
 * Contribution rows, tblPU6 forms, packs and average salaries are each read fully into memory,
 * changed, and written back one row at a time. FixDenoTotals then rereads the changed rows to
 * rebuild the form and pack totals. A database NULL travels from the loaders to the writers as
 * Decimal.MinValue, or long.MinValue for a missing pack id, and the writers turn it back into
 * NULL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using log4net;

namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
	public class DictionaryRefresherDenoHelper
	{
		/// <summary>
		/// Every read and update runs on targetConn inside one transaction, so a failure in any
		/// step rolls back all earlier steps and then rethrows. Each call divides the stored
		/// amounts again, because nothing here records that a run has already happened.
		/// </summary>
		public void PerformDeno(SQLiteConnection targetConn)
		{
			using (var tx = targetConn.BeginTransaction())
			{
				try
				{
					DenominatePU6Contribs(targetConn, tx);
					DenominatePU6Forms(targetConn, tx);
					DenominatePU6Packs(targetConn, tx);
					DenominateAvgSalaries(targetConn, tx);
					// This step must run last, because it sums the contribution and form values
					// written by the steps above.
					FixDenoTotals(targetConn, tx);
					tx.Commit();

				}
				catch (Exception)
				{
					tx.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Фиксим тотал для ПУ-6 и пачки
		/// </summary>
		private void FixDenoTotals(SQLiteConnection conn, SQLiteTransaction tx)
		{
			// Reads the contributions after DenominatePU6Contribs has updated them; sharing the
			// transaction makes those uncommitted values visible here.
			List<DenoPU6Contrib> contribs = this.LoadPU6ContribsFromDB(conn, tx);
			var PU6IdContribs = contribs.GroupBy(c => c.PU6Id);
			const string updFormTotalsSqlPattern = "Update tblPU6 set PaymentSum={0}, ContributionSum={1} where pu6Id={2}";
			const string updPackTotalsSqlPattern = "Update tblPU6Pack set PaymentSum = {0}, ContributionSum = {1}, Contribution = {2} where pu6PackId = {3}";

			foreach (var pu6contribs in PU6IdContribs)
			{
				var PU6Id = pu6contribs.Key;

				// Only non-NULL amounts are summed, and a form whose contributions are all NULL
				// gets NULL. For payments of 10.00, NULL and 5.50, the form gets 15.50. Summing
				// the rows keeps each total equal to its rounded rows: three stored rows of 49
				// become 0.01 each and total 0.03, while dividing the old total of 147 alone would
				// give only 0.01.
				var paymentSum = pu6contribs.Any(elt => elt.PaymentSum != Decimal.MinValue) 
					? pu6contribs.Where(elt => elt.PaymentSum != Decimal.MinValue).Sum(elt => elt.PaymentSum)
					: Decimal.MinValue;

				var contributionSum = pu6contribs.Any(elt => elt.ContributionSum != Decimal.MinValue) 
					? pu6contribs.Where(elt => elt.ContributionSum != Decimal.MinValue).Sum(elt => elt.ContributionSum)
					:Decimal.MinValue;


				// Rewrites only PaymentSum and ContributionSum, and only for forms that have
				// contribution rows. Contribution, and forms with no rows, keep the values written
				// by DenominatePU6Forms.
				using (SQLiteCommand updPU6FormTotalCommand = new SQLiteCommand(string.Format(updFormTotalsSqlPattern, 
                    paymentSum == Decimal.MinValue ? "NULL" : paymentSum.ToString(CultureInfo.InvariantCulture),
                    contributionSum == Decimal.MinValue ? "NULL" : contributionSum.ToString(CultureInfo.InvariantCulture),
                    PU6Id), 
                    conn, tx))
				{
					updPU6FormTotalCommand.ExecuteNonQuery();

				}
			}

			// Forms are reread so that pack totals use the form totals rebuilt just above. Forms
			// with no pack (long.MinValue) are skipped, and packs with no forms keep the values
			// written by DenominatePU6Packs.
			var packForms = this.LoadPU6FormsFromDB(conn, tx)
				.Where(elt => elt.PU6PackId != long.MinValue)
				.GroupBy(f => f.PU6PackId);

			foreach (var packPU6s in packForms)
			{
				var packId = packPU6s.Key;

				// Once the Any check passes, counting a NULL payment as 0 gives the same sum as
				// filtering it out. The result is NULL only when every form's payment in the pack
				// is NULL.
				var packPaymentSum = packPU6s.Any(elt => elt.PaymentSum != Decimal.MinValue)
					? packPU6s.Sum(elt => elt.PaymentSum == Decimal.MinValue ? 0m : elt.PaymentSum)
					: Decimal.MinValue;

				var packContributionSum = packPU6s.Any(elt => elt.ContributionSum != Decimal.MinValue)
					? packPU6s.Where(elt => elt.ContributionSum != Decimal.MinValue).Sum(elt => elt.ContributionSum)
					: Decimal.MinValue;

				// Sums the forms' own Contribution values, which the form loop above leaves as
				// DenominatePU6Forms wrote them.
				var packContribution = packPU6s.Any(elt => elt.Contribution != Decimal.MinValue)
					? packPU6s.Where(elt => elt.Contribution != Decimal.MinValue).Sum(elt => elt.Contribution)
					: Decimal.MinValue;

				using (SQLiteCommand updPU6PackTotalCommand = new SQLiteCommand(string.Format(updPackTotalsSqlPattern,
					packPaymentSum == Decimal.MinValue ? "NULL" : packPaymentSum.ToString(CultureInfo.InvariantCulture),
					packContributionSum == Decimal.MinValue ? "NULL" : packContributionSum.ToString(CultureInfo.InvariantCulture),
					packContribution == Decimal.MinValue ? "NULL" : packContribution.ToString(CultureInfo.InvariantCulture),
					packId),
					conn, tx))
				{
					updPU6PackTotalCommand.ExecuteNonQuery();
				}
			}
		}

		private void DenominateAvgSalaries(SQLiteConnection conn, SQLiteTransaction tx)
		{
			foreach (var avgSalary in this.LoadAverageSalaryFromDB(conn, tx))
			{
				avgSalary.Value = this.DivideBy10000(avgSalary.Value);
				// DivideBy10000 returns Decimal.MinValue only for a NULL input, so NULL rows are
				// skipped and stay NULL.
				if (avgSalary.Value != Decimal.MinValue)
					this.PersistTblAvgSalaryChangesToDb(conn, tx, avgSalary);
			}
		}
		
		private void DenominatePU6Contribs(SQLiteConnection conn, SQLiteTransaction tx)
		{
			foreach (var contrib in this.LoadPU6ContribsFromDB(conn, tx))
			{
				// The tariff is divided by 100, so a stored 34 gives 0.34. For example, a stored
				// payment of 1000000 becomes 100.00, and the contribution becomes 0.34 × 100.00 =
				// 34.00. In that case the stored contribution is not used at all.
				var tariff = contrib.Tariff / 100;

				contrib.PaymentSum = DivideBy10000(contrib.PaymentSum);
				// A NULL payment or tariff gives no contribution to compute.
				decimal tempCS = contrib.PaymentSum == Decimal.MinValue || contrib.Tariff == Decimal.MinValue ? 0 : tariff * contrib.PaymentSum;
				// A contribution under 0.01 is raised to 0.01 and the payment is back-computed
				// from it. With tariff 0.34 the payment becomes round(0.01 / 0.34, 2) = 0.03. With
				// no positive contribution (a NULL or zero payment or tariff) the stored one is
				// divided as it is, so NULL and zero stay.
				if (tempCS >= 0.01m)
				{
					// Rounds half away from zero, unlike DivideBy10000, so 0.125 becomes 0.13
					// here.
					contrib.ContributionSum = Math.Round(tempCS, 2, MidpointRounding.AwayFromZero);
				}
				else if (tempCS > 0)
				{
					contrib.ContributionSum = 0.01m;
					contrib.PaymentSum = Math.Round(contrib.ContributionSum / tariff, 2, MidpointRounding.AwayFromZero);
				}
				else
				{
					contrib.ContributionSum = DivideBy10000(contrib.ContributionSum);
				}

				// Only PaymentSum and ContributionSum are written back; the tariff is left
				// unchanged.
				this.PersistTblPU6ContributionChangesToDb(conn, tx, contrib);
			}


		}

		/// <summary>
		/// Divides all three amounts of every form and leaves NULLs as they are. FixDenoTotals
		/// later overwrites the two sums of forms that have contribution rows.
		/// </summary>
		private void DenominatePU6Forms(SQLiteConnection conn, SQLiteTransaction tx)
		{

			foreach (var pu6 in this.LoadPU6FormsFromDB(conn, tx))
			{
				pu6.PaymentSum = DivideBy10000(pu6.PaymentSum);
				pu6.ContributionSum = DivideBy10000(pu6.ContributionSum);
				pu6.Contribution = DivideBy10000(pu6.Contribution);
				this.PersistTblPU6ChangesToDb(conn, tx, pu6);
			}
			
		}

		private void DenominatePU6Packs(SQLiteConnection conn, SQLiteTransaction tx)
		{


			foreach (var pack in this.LoadPU6PacksFromDB(conn, tx))
			{
				pack.PaymentSum = DivideBy10000(pack.PaymentSum);
				pack.ContributionSum = DivideBy10000(pack.ContributionSum);
				pack.Contribution = DivideBy10000(pack.Contribution);
				this.PersistTblPU6PackChangesToDb(conn, tx, pack);
			}

			
		}

		/// <summary>
		/// Each loader reads its whole table into a list and closes its reader before returning.
		/// The loops that use the list can therefore issue updates on the same connection while
		/// they iterate.
		/// </summary>
		private List<DenoPU6Contrib> LoadPU6ContribsFromDB(SQLiteConnection conn, SQLiteTransaction tx)
		{
			const string LOAD_PU6CONTRIBS_SQL = "Select PU6CID, PU6Id, PaymentSum, ContributionSum, Tariff from TBLPU6Contribution";
			List<DenoPU6Contrib> retVal = new List<DenoPU6Contrib>();
			using (var selectCommand = new SQLiteCommand(LOAD_PU6CONTRIBS_SQL, conn, tx))
			{
				selectCommand.CommandType = CommandType.Text;
				using (SQLiteDataReader reader = selectCommand.ExecuteReader())
				{
					while (reader.Read())
						retVal.Add(new DenoPU6Contrib
						{
							Id = reader.GetInt64(reader.GetOrdinal("pu6cId")),
							PU6Id = reader.GetInt64(reader.GetOrdinal("pu6id")),
							PaymentSum = this.ParseDbDecimal(reader, "PaymentSum"),
							ContributionSum = this.ParseDbDecimal(reader, "ContributionSum"),
							Tariff = this.ParseDbDecimal(reader, "Tariff")
						}
						);
				}
			}

			return retVal;
		}

		private List<DenoPU6> LoadPU6FormsFromDB(SQLiteConnection conn, SQLiteTransaction tx)
		{
			const string LOAD_PU6FORMS_SQL = "select pu6id, pu6PackId, PaymentSum, ContributionSum, Contribution from tblPU6";
			List<DenoPU6> retVal = new List<DenoPU6>();
			using (var selectCommand = new SQLiteCommand(LOAD_PU6FORMS_SQL, conn, tx))
			{
				selectCommand.CommandType = CommandType.Text;
				using (SQLiteDataReader reader = selectCommand.ExecuteReader())
				{
					while (reader.Read())
						retVal.Add(new DenoPU6
						{
							Id = reader.GetInt64(reader.GetOrdinal("pu6Id")),
							PU6PackId = reader.IsDBNull(reader.GetOrdinal("pu6PackId")) ? long.MinValue : reader.GetInt64(reader.GetOrdinal("pu6PackId")),
							PaymentSum = this.ParseDbDecimal(reader, "PaymentSum"),
							ContributionSum = this.ParseDbDecimal(reader, "ContributionSum"),
							Contribution = this.ParseDbDecimal(reader, "Contribution"),
						}
						);
				}
			}

			return retVal;
		}

		private List<DenoPU6Pack> LoadPU6PacksFromDB(SQLiteConnection conn, SQLiteTransaction tx)
		{
			const string LOAD_PU6PACKS_SQL = "select pu6PackId, PaymentSum, ContributionSum, Contribution from tblPU6Pack";
			List<DenoPU6Pack> retVal = new List<DenoPU6Pack>();
			using (var selectCommand = new SQLiteCommand(LOAD_PU6PACKS_SQL, conn, tx))
			{
				selectCommand.CommandType = CommandType.Text;
				using (SQLiteDataReader reader = selectCommand.ExecuteReader())
				{
					while (reader.Read())
						retVal.Add(new DenoPU6Pack
						{
							Id = reader.GetInt64(reader.GetOrdinal("pu6PackId")),
							PaymentSum = this.ParseDbDecimal(reader, "PaymentSum"),
							ContributionSum = this.ParseDbDecimal(reader, "ContributionSum"),
							Contribution = this.ParseDbDecimal(reader, "Contribution")
						}
						);

				}

			}

			return retVal;
		}

		private List<DenoAvgSalary> LoadAverageSalaryFromDB(SQLiteConnection conn, SQLiteTransaction tx)
		{
			const string LOAD_AVGSALARIES_SQL = "Select Year, Month, Value from tblAverageSalary";

			List<DenoAvgSalary> retVal = new List<DenoAvgSalary>();
			using (var selectCommand = new SQLiteCommand(LOAD_AVGSALARIES_SQL, conn, tx))
			{
				selectCommand.CommandType = CommandType.Text;
				using (SQLiteDataReader reader = selectCommand.ExecuteReader())
				{
					while (reader.Read())
						retVal.Add(new DenoAvgSalary
						{
							Year = reader.GetInt32(reader.GetOrdinal("Year")),
							Month = reader.GetInt32(reader.GetOrdinal("Month")),
							Value = this.ParseDbDecimal(reader, "Value")
						}
						);

				}

			}

			return retVal;
		}

		private void PersistTblPU6ContributionChangesToDb(SQLiteConnection conn, SQLiteTransaction tx, DenoPU6Contrib contr)
		{
			// Values are inlined with string.Format. InvariantCulture keeps the decimal point a
			// dot, because a culture that uses a decimal comma would turn 1.5 into "1,5", which
			// SQL reads as two values. Decimal.MinValue is written as NULL, which reverses the
			// mapping done by ParseDbDecimal.
			const string UPDATE_SQL_PATTERN = "Update TBLPU6Contribution set PaymentSum={0}, ContributionSum={1} where PU6CID={2}";
			using (SQLiteCommand updateCommand = new SQLiteCommand(
				string.Format(UPDATE_SQL_PATTERN, 
				contr.PaymentSum == Decimal.MinValue ? "NULL" : contr.PaymentSum.ToString(CultureInfo.InvariantCulture),
				contr.ContributionSum == Decimal.MinValue ? "NULL" : contr.ContributionSum.ToString(CultureInfo.InvariantCulture),
				contr.Id
				), conn, tx))
			{
				updateCommand.ExecuteNonQuery();

			}
		}

		private void PersistTblPU6ChangesToDb(SQLiteConnection conn, SQLiteTransaction tx, DenoPU6 pu6)
		{
			const string UPDATE_SQL_PATTERN =
				"Update tblPU6 set PaymentSum={0}, ContributionSum={1}, Contribution={2} where pu6Id={3}";
			using (SQLiteCommand updateCommand = new SQLiteCommand(
				string.Format(UPDATE_SQL_PATTERN, 
				pu6.PaymentSum == Decimal.MinValue ? "NULL" : pu6.PaymentSum.ToString(CultureInfo.InvariantCulture),
				pu6.ContributionSum == Decimal.MinValue ? "NULL" : pu6.ContributionSum.ToString(CultureInfo.InvariantCulture),
				pu6.Contribution == Decimal.MinValue ? "NULL" : pu6.Contribution.ToString(CultureInfo.InvariantCulture),
				pu6.Id), conn, tx))
			{
				updateCommand.ExecuteNonQuery();

			}
		}

		private void PersistTblPU6PackChangesToDb(SQLiteConnection conn, SQLiteTransaction tx, DenoPU6Pack pack)
		{
			const string UPDATE_SQL_PATTERN =
				"Update tblPU6Pack set PaymentSum={0}, ContributionSum={1}, Contribution={2} where pu6PackId={3}";
			using (SQLiteCommand updateCommand = new SQLiteCommand(
				string.Format(UPDATE_SQL_PATTERN,
				pack.PaymentSum == Decimal.MinValue ? "NULL" : pack.PaymentSum.ToString(CultureInfo.InvariantCulture),
				pack.ContributionSum == Decimal.MinValue ? "NULL" : pack.ContributionSum.ToString(CultureInfo.InvariantCulture),
				pack.Contribution == Decimal.MinValue ? "NULL" : pack.Contribution.ToString(CultureInfo.InvariantCulture),
				pack.Id
				), conn, tx))
			{
				updateCommand.ExecuteNonQuery();

			}
		}

		private void PersistTblAvgSalaryChangesToDb(SQLiteConnection conn, SQLiteTransaction tx, DenoAvgSalary avgSalary)
		{
			// Rows are matched on Year and Month, because those are the only key columns this
			// class loads for the table.
			const string UPDATE_SQL_PATTERN =
				"Update tblAverageSalary set Value={0} where Year={1} and Month={2}";
			using (SQLiteCommand updateCommand = new SQLiteCommand(
				string.Format(UPDATE_SQL_PATTERN,
				avgSalary.Value == Decimal.MinValue ? "NULL" : avgSalary.Value.ToString(CultureInfo.InvariantCulture),
				avgSalary.Year, avgSalary.Month), conn, tx)
				)
			{
				updateCommand.ExecuteNonQuery();

			}

		}

		/// <summary>
		/// Maps a NULL column to Decimal.MinValue, the marker every other method in this class
		/// checks for NULL.
		/// </summary>
		private decimal ParseDbDecimal(SQLiteDataReader reader, string columnName)
		{
			return reader.IsDBNull(reader.GetOrdinal(columnName)) ? Decimal.MinValue : reader.GetDecimal(reader.GetOrdinal(columnName));
		}

		/// <summary>
		/// Decimal.MinValue passes through unchanged, and zero stays 0.
		/// </summary>
		private decimal DivideBy10000(decimal value)
		{
			if (value == Decimal.MinValue) return value;

			// Math.Round with no mode uses banker's rounding: 150 gives 0.015, which becomes 0.02,
			// and 250 gives 0.025, which also becomes 0.02.
			var retVal = Math.Round(value / 10000, 2);

			// A nonzero value that would round to 0 is kept at ±0.01 instead. For example, 49
			// gives 0.0049 and becomes 0.01, and -30 becomes -0.01.
			if (retVal == 0 && value != 0)
			{
				retVal = value > 0 ? 0.01m : -0.01m;

			}


			return retVal;
		}

		private void UpdateSoftwareVersionInDB(Version newVersion)
		{


			// Passes the version's string form to VersionDB; no connection or transaction from
			// this class is handed over.
			VersionDB versionDb = new VersionDB();
			versionDb.UpdateSoftwareVersion(newVersion.ToString());

		}


	}
}
