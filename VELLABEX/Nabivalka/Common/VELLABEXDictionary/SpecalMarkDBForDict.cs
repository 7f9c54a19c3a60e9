/*
 * Loads the distinct special-mark resolutions from SQLite and returns them in a fixed display
 * order. GetSpecialMarksResolution reads and trims the values, then hands the list to
 * SortResolutions, which picks one entry per hard-coded key.
 */
using System.Collections.Generic;
using VELLABEX.Domain.Base;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{

    public class SpecalMarkDBForDict : ISpecialMarkForDict
    {
        private readonly string _connStr;

        public SpecalMarkDBForDict(string connStr)
        {
            _connStr = connStr;
        }

        public List<string> GetSpecialMarksResolution()
        {
            var result = new List<string>();
            string selectResolutions = "SELECT distinct(resolution) FROM tblVELLABEXSpecialMark order by resolution asc";
            using (SQLiteConnection conn = new SQLiteConnection(_connStr))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(selectResolutions, conn))
                {
                    using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                    {
                        // Null resolutions are skipped. DISTINCT runs before Trim, so values that
                        // differ only by surrounding spaces stay separate.
                        while (reader.Read())
                            if (!reader.IsDBNull(0))
                                result.Add(reader.GetString(0).Trim());
                    }
                }
            }

            return SortResolutions(result);
        }

        /// <summary>
        /// For each key in ascending key order, the first list entry containing the key text is
        /// taken, or null if none matches. The result therefore always has twelve entries, and
        /// entries matching no key are dropped. Because matching is by substring, key "2.1" also
        /// matches an entry containing "2.10".
        /// </summary>
        private List<string> SortResolutions(List<string> list)
        {
            SortedList<int, string> sortedResolutions = new SortedList<int, string>();
            sortedResolutions.Add(1, "2.1");
            sortedResolutions.Add(2, "2.2");
            sortedResolutions.Add(3, "2.3");
            sortedResolutions.Add(4, "2.4");
            sortedResolutions.Add(5, "2.5");
            sortedResolutions.Add(6, "2.6");
            sortedResolutions.Add(7, "2.7");
            sortedResolutions.Add(8, "2.8");
            sortedResolutions.Add(9, "2.9");
            sortedResolutions.Add(10, "2.10");
            sortedResolutions.Add(11, "Список 1");
            sortedResolutions.Add(12, "Список 2");

            var sortedList = new List<string>();
            foreach (var pair in sortedResolutions)
            {
                sortedList.Add(list.Find( item => item.IndexOf(pair.Value) >= 0));
            }

            return sortedList;
        }
    }
}
