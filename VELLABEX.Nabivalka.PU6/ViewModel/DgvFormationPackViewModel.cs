/*
 * Describes one pack in the preliminary split of forms: its type, year, quarter, form count and
 * the forms themselves. PU6TypeString gives the pack code, so a pack of Initial and InitialDebitor
 * forms shows a single code.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    /// <summary>
    /// Строка предварительного разбиения форм на пачки
    /// </summary>
    public class DgvFormationPackViewModel
    {
        /// <summary>
        /// Starting with an empty list lets forms be added without a null check.
        /// </summary>
        public DgvFormationPackViewModel()
        {
            PU6Forms = new List<PU6DTO>();
        }

        public int? NumberPack { get; set; }

        public PU6Type PU6Type { get; set; }

        public string PU6TypeString
        {
            get { return PU6TypeConverter.ToStr(PU6Type); }
        }

        public int? Year { get; set; }
        public int? Quarter { get; set; }
        public int PU6Count { get; set; }

        public List<PU6DTO> PU6Forms { get; set; }
    }
}
