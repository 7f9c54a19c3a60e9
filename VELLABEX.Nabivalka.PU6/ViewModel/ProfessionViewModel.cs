/*
 * Builds the one-line text shown for a profession. It starts with a "<1>" or "<2>" marker for OKRB
 * and other professions, followed by the code and an optional subcode, padded to a fixed width. A
 * name in parentheses follows, with an optional detail and the doctor's post and department joined
 * by "*".
 */
using System;
using System.Linq;
using System.Text;
using VELLABEX.Nabivalka.PU6.Model;
using VELLABEX.Domain.Base;
using System.Globalization;


namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class ProfessionViewModel
    {
        #region Properties


        // Представляемая модель
        public PU6ProfessionModel Profession { get; set; }


        /// <summary>
        /// Возвращает профессию в текстовом представлении
        /// </summary>
        /// <returns>профессия в текстовом представлении</returns>
        public override string ToString()
        {
            if (this.Profession != null)
            {
                StringBuilder professionString = new StringBuilder(this.Profession.Profession.IsOKRBProfession ? "<1> " : "<2> ");
                professionString.Append(this.Profession.Profession.OKRBCode.ToString(CultureInfo.InvariantCulture));

                // The subcode is appended only for non-OKRB entries, and only when it is not
                // BaseDTO's null value.
                if (!this.Profession.Profession.IsOKRBProfession && !BaseDTO.IsNullValue(this.Profession.Profession.Subcode))
                {
                    professionString.Append("." + this.Profession.Profession.Subcode.ToString(CultureInfo.InvariantCulture));
                }

                // "{0,-9}" left-aligns and pads to at least nine characters so the names line up.
                // "<1> 1234" (8 characters) gains one space; "<2> 2143.15" (11 characters) is left
                // as is.
                professionString = new StringBuilder(string.Format("{0,-9}", professionString));

                // OKRB entries show OKRBName and other entries show VELLABEXName, both trimmed.
                if (this.Profession.Profession.IsOKRBProfession)
                {
                    professionString.Append(" (" + this.Profession.Profession.OKRBName.Trim());
                }
                else
                {
                    professionString.Append(" (" + this.Profession.Profession.VELLABEXName.Trim());
                }

                if (this.Profession.Profession.ProfessionDetail != null && !BaseDTO.IsNullValue(this.Profession.Profession.ProfessionDetail.ProfessionDetailName))
                {
                    professionString.Append("*" + this.Profession.Profession.ProfessionDetail.ProfessionDetailName.Trim());
                }

                if (this.Profession.ComplexDoctor != null)
                {
                    professionString.Append("*" + this.Profession.ComplexDoctor.DoctorPost.Trim() + "*" + this.Profession.ComplexDoctor.DoctorDepartment.Trim());
                }
                professionString.Append(")");
                return professionString.ToString();
            }
            return string.Empty;
        }
        #endregion
    }
}
