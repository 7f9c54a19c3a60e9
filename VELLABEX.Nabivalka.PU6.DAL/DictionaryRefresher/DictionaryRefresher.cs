/*
 * Declares three abstract operations that each take a list of table names, a source connection and
 * a target connection. Subclasses supply all behavior, and this class holds no state.
 */
using System.Collections.Generic;
using System.Data;


namespace VELLABEX.Nabivalka.PU6.DAL.DictionaryRefresher
{
    public abstract class DictionaryRefresher
    {
        public abstract void UpdateTables(IEnumerable<string> tableList, IDbConnection sourceConnection, IDbConnection targetConnection);
        public abstract void UpdateTablesWithAutoIncrementId(IEnumerable<string> tableList, IDbConnection sourceConnection, IDbConnection targetConnection);
        public abstract void UpdateTablesWithOnlySourceColumns(IEnumerable<string> tableList, IDbConnection sourceConnection, IDbConnection targetConnection);

    }
}
