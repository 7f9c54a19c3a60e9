/*
 * Holds one work-character entry of a profession. The constructor sets the ID and both codes to
 * the BaseDTO null value, IsNew reports an unsaved entry by its null ID, and Clone returns a
 * shallow copy.
 */
using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Характер труда профессии (tblProfessionDetail).
    /// </summary>
    public class ProfessionDetailDTO : BaseDTO, ICloneable
    {
        public ProfessionDetailDTO()
        {
            ProfessionDetailID = Int_NullValue;
            ProfessionDetailCode = Int_NullValue;
            ProfessionDetailTypeCode = Int_NullValue;
        }

        public int ProfessionDetailID { get; set; }
        public int ProfessionDetailCode { get; set; }
        /// <summary>
        /// Код справочника.
        /// </summary>
        public int ProfessionDetailTypeCode { get; set; }
        public string ProfessionDetailName { get; set; }
        public string ProfessionDetailType { get; set; }

        public override bool IsNew()
        {
            // Only the ID decides: an entry whose codes are filled in but whose ID is still null
            // counts as new.
            return IsNullValue(ProfessionDetailID);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
