/*
 * Builds a DataTable with one column per property of T and one row per list item, read through
 * TypeDescriptor. An empty list yields the columns but no rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{
    public class Utils
    {
        public static DataTable ToDataTable<T>(IList<T> list)
        {
            var  properties = TypeDescriptor.GetProperties(typeof(T));

            var  table = new DataTable {TableName = "gridTable"};
            for (var i = 0; i < properties.Count; i++)
            {
                var prop = properties[i];
                // Nullable property types are unwrapped, because DataTable columns take the
                // underlying type.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            var  values = new object[properties.Count];
            foreach (var item in list)
            {
                for (var i = 0; i < values.Length; i++)
                {
                    // Null property values are stored as DBNull.Value. The buffer is reused for
                    // every item, since Rows.Add copies it into the new row.
                    values[i] = properties[i].GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(values);
            }

            return table;
        }
    }
}
