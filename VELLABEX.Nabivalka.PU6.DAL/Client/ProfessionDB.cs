/*
 * Looks up professions in a SQLite database, either in the VELLABEX profession table, which also
 * carries its own name and a usage flag, or in the OKRB table, and maps each row to a
 * ProfessionDTO. Both public lookups start from a select ending in WHERE 1 = 1, append AND filters
 * with bound parameters, and run the command on the connection from GetConnection. The
 * isOKRBProfession flag picks both the table and the matching private reader, because the two
 * tables return different column sets. A lookup by code yields null when nothing matches, while a
 * lookup by id demands exactly one row.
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
    public class ProfessionDB : BaseDB, IProfessionDB
    {
        #region select


        /// <summary>
        /// Columns are read by position, so their order here must match the ordinals in
        /// GetVELLABEXProfessions; the trailing space after 1 = 1 keeps the appended filters apart
        /// from the base text.
        /// </summary>
        private const string selectVELLABEXProfessions =
            "SELECT p.professionId, p.OKRBCode, p.subcode, p.OKRBName, p.vellabexName, p.ACTIVITYTYPECODE_BYUSE, beginDate, recExpireDate " +
            " FROM tblVELLABEXProfession AS p " +
            " WHERE 1 = 1 ";


        private const string selectOKRBProfessions =
            "SELECT p.professionId, p.OKRBCode, p.subcode, p.OKRBName, beginDate, recExpireDate " +
            " FROM tblVELLABEXProfessionOKRB AS p " +
            " WHERE 1 = 1 ";


        #endregion

        #region Методы интерфейса IProfessionDB

        public ProfessionDTO GetProfession(int okrbCode, int subcode, bool isOKRBProfession)
        {
            // Only the code is required; a missing subcode is handled like zero further down.
            if(BaseDTO.IsNullValue(okrbCode))
                throw new ArgumentException("okrbCode не может быть пустым");

            ProfessionDTO profession = null;
            string command = selectVELLABEXProfessions;
            if (isOKRBProfession)
            {
                command = selectOKRBProfessions;
            }
            command += "and okrbCode = @okrbCode ";
            // A subcode that is set and non-zero must match exactly; otherwise the row may hold
            // either null or 0, so code 1234 with subcode 0 appends (subCode is null or subCode =
            // 0).
            if (!BaseDTO.IsNullValue(subcode) && subcode != 0)
            {
                command += " and subCode = @subcode ";
            }
            else
            {
                command += " and (subCode is null or subCode = 0) ";
            }

            using (SQLiteCommand cmd = new SQLiteCommand(command, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@okrbCode",DbType.Int32,okrbCode));
                if (!BaseDTO.IsNullValue(subcode))
                    cmd.Parameters.Add(CreateInputParameter("@subcode", DbType.Int32, subcode));
                List<ProfessionDTO> professionList = isOKRBProfession
                    ? GetOKRBProfessions(cmd)
                    : GetVELLABEXProfessions(cmd);

                // Code and subcode are expected to identify at most one row; several matches
                // throw, and none leaves profession null.
                if (professionList.Count > 1)
                    throw new System.ApplicationException(string.Format("GetProfession returns {0} rows", professionList.Count));

                if (professionList.Count == 1)
                    profession = professionList[0];
            }
            return profession;
        }


        public ProfessionDTO GetProfession(int professionId, bool isOKRBProfession)
        {
            string command = (isOKRBProfession ? selectOKRBProfessions : selectVELLABEXProfessions) +
                             "AND p.professionId = @ProfessionId ";

            using (SQLiteCommand cmd = new SQLiteCommand( command, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@ProfessionId",DbType.Int32,professionId));
                List<ProfessionDTO> professionList = isOKRBProfession
                    ? GetOKRBProfessions(cmd)
                    : GetVELLABEXProfessions(cmd);

                // Unlike the lookup by code, a missing id is an error too: zero rows throw as well
                // as several.
                if (professionList.Count != 1)
                    throw new System.ApplicationException(string.Format("GetProfession returns {0} rows", professionList.Count));

                return professionList[0];
            }
        }

        private static List<ProfessionDTO> GetVELLABEXProfessions(SQLiteCommand command)
        {
            var list = new List<ProfessionDTO>();
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    ProfessionDTO item = new ProfessionDTO();

                    // The id is read as a decimal and narrowed to int; a null column takes the
                    // value from BaseDTO.GetNullValue instead, as do the other nullable fields.
                    item.ProfessionID = dataReader.IsDBNull(0) ? BaseDTO.GetNullValue(item.ProfessionID) : Convert.ToInt32(dataReader.GetDecimal(0));
                    item.OKRBCode = dataReader.IsDBNull(1) ? BaseDTO.GetNullValue(item.OKRBCode) : dataReader.GetInt32(1);
                    item.Subcode = dataReader.IsDBNull(2) ? BaseDTO.GetNullValue(item.Subcode) : dataReader.GetInt16(2);
                    item.OKRBName = dataReader.IsDBNull(3) ? BaseDTO.GetNullValue(item.OKRBName) : dataReader.GetString(3);
                    item.VELLABEXName = dataReader.IsDBNull(4) ? BaseDTO.GetNullValue(item.VELLABEXName) : dataReader.GetString(4);                                     
                    // The usage flag is true only for a stored 1; null or any other value gives
                    // false.
                    item.ByUse = !dataReader.IsDBNull(5) && dataReader.GetInt16(5) == 1;                                     
                    item.BeginDate = dataReader.IsDBNull(6) ? BaseDTO.GetNullValue(item.BeginDate) : dataReader.GetDateTime(6);
                    // A missing expiry date becomes DateTime.MaxValue, so callers get an
                    // open-ended date rather than a null marker.
                    item.RecExpireDate = dataReader.IsDBNull(7) ? DateTime.MaxValue : dataReader.GetDateTime(7);
                    item.IsOKRBProfession = false;

                    list.Add(item);
                }
            }
            return list;
        }

        private static List<ProfessionDTO> GetOKRBProfessions(SQLiteCommand command)
        {
            var list = new List<ProfessionDTO>();
            // CommandBehavior.CloseConnection closes the connection from GetConnection when this
            // reader is disposed; the VELLABEX reader above leaves it open.
            using (SQLiteDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (dataReader.Read())
                {
                    ProfessionDTO item = new ProfessionDTO();

                    item.ProfessionID = dataReader.IsDBNull(0)
                                            ? BaseDTO.GetNullValue(item.ProfessionID)
                                            : Convert.ToInt32(dataReader.GetDecimal(0));
                    item.OKRBCode = dataReader.IsDBNull(1)
                                        ? BaseDTO.GetNullValue(item.OKRBCode)
                                        : dataReader.GetInt32(1);
                    item.Subcode = dataReader.IsDBNull(2)
                                       ? BaseDTO.GetNullValue(item.Subcode)
                                       : dataReader.GetInt16(2);
                    item.OKRBName = dataReader.IsDBNull(3)
                                        ? BaseDTO.GetNullValue(item.OKRBName)
                                        : dataReader.GetString(3);
                    // The OKRB table has no vellabexName or usage column, so dates sit at ordinals
                    // 4 and 5 here, not 6 and 7.
                    item.BeginDate = dataReader.IsDBNull(4)
                                         ? BaseDTO.GetNullValue(item.BeginDate)
                                         : dataReader.GetDateTime(4);
                    item.RecExpireDate = dataReader.IsDBNull(5) ? DateTime.MaxValue : dataReader.GetDateTime(5);
                    item.IsOKRBProfession = true;

                    list.Add(item);
                }
            }
            return list;
        }

        #endregion
    }
}
