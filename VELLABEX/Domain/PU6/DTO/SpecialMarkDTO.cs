/*
 * Describes one special (industry) indicator together with the numbers and names of its document
 * position. Equality and hashing rest only on SpecialMarkCode, so two objects loaded separately
 * with the same code count as one in sets, dictionaries and list lookups.
 */
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Особый (отраслевой) показатель (tblVELLABEXSpecialMark).
    /// </summary>
    public class SpecialMarkDTO
    {
        public SpecialMarkDTO()
        {
            // Only the ID gets the null value; all string fields start as null.
            SpecialMarkId = BaseDTO.Int_NullValue;
        }

        public int SpecialMarkId { get; set; }
        /// <summary>
        /// Код вида "1/2/x/1/1".
        /// </summary>
        public string SpecialMarkCode { get; set; }
        public string DocNum { get; set; }
        public string SectionNum { get; set; }
        public string SectionName { get; set; }
        public string SubsectionNum { get; set; }
        public string SubsectionName { get; set; }
        public string ParagraphNum { get; set; }
        public string ParagraphName { get; set; }
        public string SubparagraphNum { get; set; }
        public string SubparagraphName { get; set; }
        public string PositionNum { get; set; }
        public string PositionName { get; set; }
        public bool IsOKRBSpecialMark { get; set; }
        public bool IsLeader { get; set; }
        /// <summary>
        /// Нормативный документ, которым утвержден показатель.
        /// </summary>
        public string Resolution { get; set; }

        /// <summary>
        /// Показатели равны при равных кодах: форма хранит только код показателя.
        /// </summary>
        public override bool Equals(object obj)
        {
            SpecialMarkDTO other = obj as SpecialMarkDTO;
            if (ReferenceEquals(null, other)) return false;
            // This is an ordinal, case-sensitive comparison, and no other field takes part. Marks
            // with the same code but different IsOKRBSpecialMark are equal, and two marks with no
            // code are equal to each other.
            return string.Equals(other.SpecialMarkCode, SpecialMarkCode);
        }

        public override int GetHashCode()
        {
            // A null code hashes to 0, which matches Equals treating two null codes as equal.
            return SpecialMarkCode != null ? SpecialMarkCode.GetHashCode() : 0;
        }
    }
}
