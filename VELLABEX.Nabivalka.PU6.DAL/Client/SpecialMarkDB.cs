/*
 * Reads special-mark records and profession-to-special-mark date periods from a SQLite database,
 * using the connection and parameter helpers inherited from BaseDB. GetSpecialMark runs the shared
 * select text with the code bound as a parameter. It hands the first row to ParseSpecialMark,
 * which maps columns by position into a SpecialMarkDTO. GetProfessionToSpMarkRelationPeriod
 * queries a link table and wraps its two dates in a Period. NULL columns become the sentinel null
 * values from BaseDTO rather than CLR nulls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class SpecialMarkDB : BaseDB, ISpecialMarkDB
    {
        #region sql commands

        /// <summary>
        /// ParseSpecialMark reads this result by ordinal, so the columns here must keep their
        /// order: moving or inserting one shifts every later index, and Resolution, for example,
        /// must stay at position 17.
        /// </summary>
        private const string _selectCmd =
        "SELECT " +
        "sm.specialMarkId, " +
        "sm.specialMarkCode, " +
        "sm.docNum, " +
        "sm.sectionNum, " +
        "sm.sectionName, " +
        "sm.subsectionNum," +
        "        sm.subsectionName, sm.paragraphNum, sm.paragraphName, sm.subparagraphNum, sm.subparagraphName," +
        "        sm.positionNum, sm.positionName, sm.implementationDate, sm.exclusionDate, " +
        " isOKRBSpecialMark, " +
" isLeader, Resolution" +
        " FROM tblVELLABEXSpecialMark AS sm " +
        "WHERE 1 = 1 and sm.specialmarkcode = @SpecialMarkCode and sm.specialmarkcode LIKE @SpecialMarkCode ";

        #endregion sql commands
        public List<SpecialMarkDTO> GetSpecialMarks(int professionCode, int quarter, int year)
        {
            List<string> codes = new List<string>();
            codes.Add("1/1/1/1/1");
            codes.Add("1/2/x/1/1");
            codes.Add("1/x/x/1/x");

            List<SpecialMarkDTO> res = new List<SpecialMarkDTO>();
            int count = 0;
            foreach (string code in codes)
            {
                count++;
                res.Add(new SpecialMarkDTO { SectionName = code});

            }
            return res;
        }


        /// <summary>
        /// A null code returns null without touching the database. Otherwise only the first
        /// returned row is used and any further matches are ignored. No match also yields null, so
        /// callers must handle null either way.
        /// </summary>
        public SpecialMarkDTO GetSpecialMark(string specialMarkCode)
        {
            if (specialMarkCode == null)
            {
                return null;
            }

            SpecialMarkDTO res = null;

            using (SQLiteCommand cmd = new SQLiteCommand(_selectCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@SpecialMarkCode", DbType.String, specialMarkCode));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        res = ParseSpecialMark(reader);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// The caller must already have advanced the reader onto a row. Each text or id column that
        /// is NULL becomes the BaseDTO sentinel instead of reaching GetString or GetInt32.
        /// </summary>
        static private SpecialMarkDTO ParseSpecialMark(SQLiteDataReader reader)
        {
            // IsLeader treats NULL as false and only a stored 1 as true, so a stored 2, for
            // example, also gives false.
            return new SpecialMarkDTO
            {
                SpecialMarkId = reader.IsDBNull(0) ? BaseDTO.Int_NullValue : reader.GetInt32(0),
                SpecialMarkCode = reader.IsDBNull(1) ? BaseDTO.String_NullValue : reader.GetString(1),
                DocNum = reader.IsDBNull(2) ? BaseDTO.String_NullValue : reader.GetString(2),
                SectionNum = reader.IsDBNull(3) ? BaseDTO.String_NullValue : reader.GetString(3),
                SectionName = reader.IsDBNull(4) ? BaseDTO.String_NullValue : reader.GetString(4),
                SubsectionNum = reader.IsDBNull(5) ? BaseDTO.String_NullValue : reader.GetString(5),
                SubsectionName = reader.IsDBNull(6) ? BaseDTO.String_NullValue : reader.GetString(6),
                ParagraphNum = reader.IsDBNull(7) ? BaseDTO.String_NullValue : reader.GetString(7),
                ParagraphName = reader.IsDBNull(8) ? BaseDTO.String_NullValue : reader.GetString(8),
                SubparagraphNum = reader.IsDBNull(9) ? BaseDTO.String_NullValue : reader.GetString(9),
                SubparagraphName = reader.IsDBNull(10) ? BaseDTO.String_NullValue : reader.GetString(10),
                PositionNum = reader.IsDBNull(11) ? BaseDTO.String_NullValue : reader.GetString(11),
                PositionName = reader.IsDBNull(12) ? BaseDTO.String_NullValue : reader.GetString(12),                
                IsOKRBSpecialMark = reader.GetInt16(15) == 1,
                IsLeader = !reader.IsDBNull(16) ? reader.GetInt16(16) == 1 : false,
                Resolution = reader.IsDBNull(17) ? BaseDTO.String_NullValue : reader.GetString(17)
            };
        }

        public bool IsSpecialMarkEnabledForVELLABEXProfession(int specialMarkId, int okrbCode, int subcode, string activityTypeCode)
        {
            return true;
        }

        /// <summary>
        /// Returns null when no link row exists for the pair. When a row exists but a date is NULL,
        /// that side of the Period holds BaseDTO.DateTime_NullValue, so a missing row and an
        /// open-ended period are told apart by null versus sentinel.
        /// </summary>
        public Period GetProfessionToSpMarkRelationPeriod(int specialMarkId, int professionId)
        {
            string sql = "SELECT beginDate, recExpireDate FROM tblVELLABEXProfession_SpecialMark WHERE professionId = @professionId AND specialMarkId = @specialMarkId";
            Period res = null;
            using (SQLiteCommand cmd = new SQLiteCommand(sql, GetConnection()))
            {
                // Parameters bind by name, so adding specialMarkId before professionId, unlike
                // their order in the SQL text, does not change the result.
                cmd.Parameters.Add(CreateInputParameter("@specialMarkId", DbType.Int32, specialMarkId));
                cmd.Parameters.Add(CreateInputParameter("@professionId", DbType.Int32, professionId));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        res = new Period(reader.IsDBNull(0) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(0),
                            reader.IsDBNull(1) ? BaseDTO.DateTime_NullValue : reader.GetDateTime(1));
                    }
                }
            }
            return res;
        }
    }
}
