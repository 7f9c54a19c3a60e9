/*
 * Reads and writes the software version stored in tblPU6Param and caches the read value in a
 * static field. GetFullVersion fills the cache on first use. UpdateSoftwareVersion clears it after
 * writing, so the next read goes back to the database.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class VersionDB : BaseDB
    {
        #region sql commands

        private const string SelectCmd = "SELECT softwareVersion FROM tblPU6Param";
        private const string UpdateCmd = "Update tblPU6Param set SoftwareVersion = @SoftwareVersion";
        #endregion sql commands

        /// <summary>
        /// Static, so the cached value is shared by every VersionDB instance until
        /// UpdateSoftwareVersion clears it.
        /// </summary>
        private static string version = string.Empty;

        public string GetFullVersion()
        {
            // An empty string counts as not cached, so when the table has no row or holds NULL,
            // every call queries again.
            if (!string.IsNullOrEmpty(version))
            {
                return version;
            }

            version = GetSoftwareVersionFromDB();

            return version;
        }


        public void UpdateSoftwareVersion(string newVersion)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(UpdateCmd, GetConnection()))
            {
                // A null version is stored as an empty string, and because the update has no WHERE
                // clause it sets every row in the table.
                cmd.Parameters.Add(CreateInputParameter("@SoftwareVersion", DbType.String, newVersion ?? string.Empty));
                cmd.ExecuteNonQuery();
            }
            version = string.Empty;
        }

        static private string GetSoftwareVersionFromDB()
        {
            string res = string.Empty;
            object resVal = ExecuteScalar(SelectCmd);

            if (resVal != null && resVal != DBNull.Value)
            {
                res = resVal.ToString();
            }
            return res;
        }
    }
}
