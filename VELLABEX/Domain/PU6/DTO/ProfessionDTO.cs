using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Профессия (должность) из ОКРБ (tblVELLABEXProfessionOKRB) или из перечня
    /// (tblVELLABEXProfession) с выбранными характером труда и кодом комплексного врача.
    /// </summary>
    public class ProfessionDTO : ICloneable
    {
        public ProfessionDTO()
        {
            ProfessionID = BaseDTO.Int_NullValue;
            OKRBCode = BaseDTO.Int_NullValue;
            Subcode = BaseDTO.Int_NullValue;
            BeginDate = BaseDTO.DateTime_NullValue;
            RecExpireDate = BaseDTO.DateTime_NullValue;
            ProfessionDetailCode = BaseDTO.Int_NullValue;
            ComplexDoctorCode = BaseDTO.Int_NullValue;
        }

        public int ProfessionID { get; set; }
        public int OKRBCode { get; set; }
        /// <summary>
        /// Код профессиональной группы.
        /// </summary>
        public int Subcode { get; set; }
        public string OKRBName { get; set; }
        public string VELLABEXName { get; set; }
        public bool ByUse { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime RecExpireDate { get; set; }
        /// <summary>
        /// true - профессия из ОКРБ, false - из перечня.
        /// </summary>
        public bool IsOKRBProfession { get; set; }
        public ProfessionDetailDTO ProfessionDetail { get; set; }
        public int ProfessionDetailCode { get; set; }
        public int ComplexDoctorCode { get; set; }

        /// <summary>
        /// Код справочника характера труда; null-значение, если характер труда не выбран.
        /// </summary>
        public int ProfessionDetailTypeCode
        {
            get { return ProfessionDetail != null ? ProfessionDetail.ProfessionDetailTypeCode : BaseDTO.Int_NullValue; }
        }

        /// <summary>
        /// Поверхностная копия: характер труда остается общим с исходным объектом.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Профессии равны, если совпадают классификатор, идентификатор, коды, характер труда
        /// (по ProfessionDetailID) и код комплексного врача.
        /// </summary>
        public override bool Equals(object obj)
        {
            ProfessionDTO other = obj as ProfessionDTO;
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.IsOKRBProfession == IsOKRBProfession && other.OKRBCode == OKRBCode && other.ProfessionID == ProfessionID
                && other.Subcode == Subcode && other.ProfessionDetailCode == ProfessionDetailCode
                && (other.ProfessionDetail == null && ProfessionDetail == null
                    || other.ProfessionDetail != null && ProfessionDetail != null && other.ProfessionDetail.ProfessionDetailID == ProfessionDetail.ProfessionDetailID)
                && other.ComplexDoctorCode == ComplexDoctorCode;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = ProfessionID;
                result = (result * 397) ^ OKRBCode;
                result = (result * 397) ^ Subcode;
                result = (result * 397) ^ IsOKRBProfession.GetHashCode();
                return result;
            }
        }
    }
}
