/*
 * Reads profession detail entries from the tblProfessionDetail SQLite table and maps them to
 * ProfessionDetailDTO objects. Lookups by id and by type code are memoized in static dictionaries
 * shared by every instance and never cleared here, so a successful lookup hits the database once
 * per key for the life of the process. The lookup by code and type code queries every time. Each
 * query appends AND filters to a base select ending in WHERE 1 = 1, orders by id and goes through
 * the one private reader. A static helper derives a detail type code from an OKRB code.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    public class ProfessionDetailDB : BaseDB, IProfessionDetailDB
    {
        #region select and where


        private const string SelectCmd =
            "SELECT professionDetailId, professionDetailCode, professionDetailTypeCode, " +
            "       professionDetailName, professionDetailType FROM tblProfessionDetail WHERE 1 = 1 ";

        /// <summary>
        /// Ordering by id makes results stable, so the first row taken by GetProfessionDetail is
        /// the lowest matching id.
        /// </summary>
        private const string Sort =
            "ORDER BY professionDetailId";

        #endregion

        #region Private methods

        /// <summary>
        /// Reads all rows on the shared connection, which stays open for a reader that calls this while it
        /// reads (VELLABEXRowDB); null columns become the DTO's int or string null markers.
        /// </summary>
        private static List<ProfessionDetailDTO> GetProfessionDetails(SQLiteCommand command)
        {
            List<ProfessionDetailDTO> list = new List<ProfessionDetailDTO>();
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    ProfessionDetailDTO item = new ProfessionDetailDTO();

                    item.ProfessionDetailID = dataReader.IsDBNull(0) ? ProfessionDetailDTO.Int_NullValue : dataReader.GetInt32(0);
                    item.ProfessionDetailCode = dataReader.IsDBNull(1) ? ProfessionDetailDTO.Int_NullValue : dataReader.GetInt32(1);
                    item.ProfessionDetailTypeCode = dataReader.IsDBNull(2) ? ProfessionDetailDTO.Int_NullValue : dataReader.GetInt32(2);
                    item.ProfessionDetailName = dataReader.IsDBNull(3) ? ProfessionDetailDTO.String_NullValue : dataReader.GetString(3);
                    item.ProfessionDetailType = dataReader.IsDBNull(4) ? ProfessionDetailDTO.String_NullValue : dataReader.GetString(4);

                    list.Add(item);
                }
            }
            return list;
        }

        #endregion

        #region Методы интерфейса IProfessionDetailDB

        /// <summary>
        /// Static, so the cache outlives any instance; it holds only ids that matched exactly one
        /// row.
        /// </summary>
        private static readonly Dictionary<int,ProfessionDetailDTO> DictProfessionDetailById =
            new Dictionary<int, ProfessionDetailDTO>();

        public ProfessionDetailDTO GetProfessionDetailById(int professionDetailId)
        {
            ProfessionDetailDTO item;
            // Later calls return the same DTO object that was first read, so a change made by one
            // caller is seen by all.
            if (DictProfessionDetailById.TryGetValue(professionDetailId, out item))
                return item;
            using (SQLiteCommand cmd = new SQLiteCommand(
                SelectCmd +
                "AND professionDetailId = @ProfessionDetailId " + Sort, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailId", DbType.Int32,professionDetailId));
                List<ProfessionDetailDTO> resultList = GetProfessionDetails(cmd);
                if (resultList.Count == 1)
                {
                    item = resultList[0];
                    DictProfessionDetailById.Add(professionDetailId, item);
                    return item;
                }
                // Zero or several rows throw and nothing is cached, so a failing id queries the
                // database again on the next call.
                throw new System.ApplicationException(string.Format("GetProfessionDetailById returns {0} rows", resultList.Count));
            }
        }

        private static readonly Dictionary<int,List<ProfessionDetailDTO>>  DictProfessionDetailsByTypeCode =
            new Dictionary<int, List<ProfessionDetailDTO>>();

        public List<ProfessionDetailDTO> GetProfessionDetailsByTypeCode(int professionDetailTypeCode)
        {
            List<ProfessionDetailDTO> list;
            // Lists are cached even when empty, and the same list instance is returned each time,
            // so a caller that changes it changes the cache.
            if (DictProfessionDetailsByTypeCode.TryGetValue(professionDetailTypeCode, out list))
                return list;
            using (SQLiteCommand cmd = new SQLiteCommand(
                SelectCmd +
                "AND professionDetailTypeCode = @ProfessionDetailTypeCode " + Sort, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailTypeCode",DbType.Int32,professionDetailTypeCode));
                list = GetProfessionDetails(cmd);
                DictProfessionDetailsByTypeCode.Add(professionDetailTypeCode,list);
            }
            return list;
        }
        public static int GetProfessionDetailTypeCodeByOKRB(int okrbCode)
        {
            // Integer division keeps the digits above the last four: 123456 gives 12, and any code
            // below 10000 gives 0.
            return okrbCode/10000;
        }

        /// <summary>
        /// Not cached; when several rows share the type code and code, the one with the lowest id
        /// is returned, and no match gives null.
        /// </summary>
        public ProfessionDetailDTO GetProfessionDetail(int professionDetailCode, int professionDetailTypeCode)
        {
            List<ProfessionDetailDTO> list;
            using (SQLiteCommand cmd = new SQLiteCommand(
                SelectCmd 
                + " and professionDetailTypeCode = @ProfessionDetailTypeCode "
                + " and professionDetailCode = @ProfessionDetailCode "
                + Sort, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailTypeCode",DbType.Int32,professionDetailTypeCode));
                cmd.Parameters.Add(CreateInputParameter("@ProfessionDetailCode",DbType.Int32,professionDetailCode));
                list =  GetProfessionDetails(cmd);
            }
            if (list.Count <= 0)
                return null;
            return list[0];
        }

        #endregion
    }
}
