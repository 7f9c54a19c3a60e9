/*
 * Wraps a profession record and an optional complex-doctor record, and turns them into display
 * text, a dotted code string and a starred name string. Clone deep-copies the profession and its
 * detail. Equals and GetHashCode compare both records by value so that models can be matched in
 * collections.
 */
using System.Globalization;
using System.Text;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.Base;
using System;

namespace VELLABEX.Nabivalka.PU6.Model
{
    public class PU6ProfessionModel: ICloneable
    {
        public ProfessionDTO Profession { get; set; }
        public ComplexDoctorDTO ComplexDoctor { get; set; }

        public override string ToString()
        {
            if (Profession != null)
            {
                // The text comes from ProfessionViewModel, given a fresh model that carries only
                // Profession, so ComplexDoctor has no effect on it; without a profession the
                // result is an empty string.
                ViewModel.ProfessionViewModel professionViewModel = new ViewModel.ProfessionViewModel();
                professionViewModel.Profession = new PU6ProfessionModel() {Profession = Profession};
                
                return professionViewModel.ToString();
            }
            return string.Empty;
        }

        public string ToProfessionCodeString()
        {
            if (Profession != null)
            {
                // The code is formatted with the invariant culture so its digits do not depend on
                // the user's locale.
                StringBuilder code = new StringBuilder(Profession.OKRBCode.ToString(CultureInfo.InvariantCulture));
                // The subcode is appended only for a non-OKRB profession whose subcode BaseDTO
                // does not treat as null: code 1234 with subcode 5 gives "1234.5", while an OKRB
                // profession gives just "1234".
                if (!BaseDTO.IsNullValue(Profession.Subcode) && !Profession.IsOKRBProfession)
                {
                    code.Append("." + Profession.Subcode.ToString(CultureInfo.InvariantCulture));
                }
                return code.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Name is the OKRB or VELLABEX name, followed by "*detail" when a detail name is set and
        /// "*post*department" when a complex doctor is attached.
        /// </summary>
        public string ToProfessionNameString()
        {
            if (Profession != null)
            {
                StringBuilder name = new StringBuilder();

                if (Profession.IsOKRBProfession)
                {
                    name.Append(Profession.OKRBName);
                }
                else
                {
                    name.Append(Profession.VELLABEXName);
                }

                if (Profession.ProfessionDetail != null && !BaseDTO.IsNullValue(Profession.ProfessionDetail.ProfessionDetailName))
                {
                    name.Append("*" + Profession.ProfessionDetail.ProfessionDetailName);
                }
                if (ComplexDoctor != null)
                {
                    name.Append("*" + ComplexDoctor.DoctorPost + "*" + ComplexDoctor.DoctorDepartment);
                }
                return name.ToString();

            }
            return string.Empty;
        }
        public object Clone()
        {
            // MemberwiseClone copies the ComplexDoctor reference, so the clone shares that object;
            // only Profession and its detail are replaced by copies below.
            PU6ProfessionModel clone = (PU6ProfessionModel)MemberwiseClone();
            clone.Profession = (ProfessionDTO)Profession.Clone();
            if (Profession.ProfessionDetail != null)
            {
                clone.Profession.ProfessionDetail = (ProfessionDetailDTO)Profession.ProfessionDetail.Clone();
                
            }
            return clone;
        }

        public bool Equals(PU6ProfessionModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static object.Equals returns false when exactly one side is null, and otherwise
            // defers to the DTOs' own Equals.
            return Equals(other.Profession, Profession) && Equals(other.ComplexDoctor, ComplexDoctor);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the types must match exactly, an instance of a subclass never equals a
            // PU6ProfessionModel.
            if (obj.GetType() != typeof(PU6ProfessionModel)) return false;
            return Equals((PU6ProfessionModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The two hashes are combined by multiplying by 397 and XOR-ing; a null member
                // counts as 0, and unchecked lets the product wrap instead of throwing.
                return ((Profession != null ? Profession.GetHashCode() : 0) * 397) ^ (ComplexDoctor != null ? ComplexDoctor.GetHashCode() : 0);
            }
        }
    }
}
