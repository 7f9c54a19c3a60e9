/*
 * Looks up every tariff linked to one activity type short name in the SQLite database and returns
 * them as DTOs. The query joins codes to tariffs through a link table holding validity dates, and
 * GetActivityTypeCodes binds the name and maps each row to an ActivityTypeCodeDTO.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data.Common;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class ActivityTypeCodeDB : BaseDB, IActivityTypeCodeDB
    {
        /// <summary>
        /// Column order here must match the ordinal reads in GetActivityTypeCodes, and a code with
        /// several tariff links yields one row per link.
        /// </summary>
        private const string SelectCmd = "SELECT atc.vellabexActivityTypeCodeId, atc.vellabexActivityTypeCodeShortName, t.part1 as tariff, m2m.beginDate, m2m.endDate as recExpireDate "
                + "FROM tblVELLABEXActivityTypeCode atc "
                + "   INNER JOIN tblVELLABEXActivityTypeCode_Tariff m2m ON atc.vellabexActivityTypeCodeId = m2m.vellabexActivityTypeCodeId "
                + "   INNER JOIN tblTariff t ON m2m.tariffId = t.tariffId "
                + "WHERE 1 = 1 "
                + "AND atc.vellabexActivityTypeCodeShortName = @ActivityTypeCode and length(atc.vellabexActivityTypeCodeShortName + 'x') = length(@ActivityTypeCode + 'x')";

        public List<ActivityTypeCodeDTO> GetActivityTypeCodes(string activityTypeCode)
        {
            // Stays empty when no code matches, so callers get an empty list rather than null.
            List<ActivityTypeCodeDTO> results = new List<ActivityTypeCodeDTO>();

            using (SQLiteCommand cmd = new SQLiteCommand(SelectCmd, BaseDB.GetConnection()))
            {
                cmd.Parameters.Add(BaseDB.CreateInputParameter("@ActivityTypeCode", System.Data.DbType.String, activityTypeCode));
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        ActivityTypeCodeDTO tariff = new ActivityTypeCodeDTO();
                        tariff.ActivityTypeCodeId = rdr.GetInt32(0);
                        tariff.ActivityTypeCodeShortName = rdr.GetString(1);
                        tariff.Tariff = rdr.GetDecimal(2);
                        tariff.BeginDate = rdr.IsDBNull(3) ? BaseDTO.DateTime_NullValue : rdr.GetDateTime(3);
                        // A missing end date becomes DateTime.MaxValue, so an open-ended tariff
                        // reads as never expiring.
                        tariff.RecExpireDate = rdr.IsDBNull(4) ? DateTime.MaxValue : rdr.GetDateTime(4);

                        results.Add(tariff);
                    }
                }
            }

            return results;
        }
    }
}
