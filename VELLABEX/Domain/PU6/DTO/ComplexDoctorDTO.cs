/*
 * Holds an entry from the general doctor reference, identified by its code alone.
 */
namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Врач по обобщенному справочнику (TBLCOMPLEXDOCTOR).
    /// </summary>
    public class ComplexDoctorDTO
    {
        public int ComplexDoctorCode { get; set; }
        public string DoctorPost { get; set; }
        public string DoctorDepartment { get; set; }

        /// <summary>
        /// Post and department are ignored, so two entries with the same code are equal.
        /// GetHashCode returns the code, which keeps hashing consistent with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComplexDoctorDTO other = obj as ComplexDoctorDTO;
            // Null or an object of another type is never equal.
            if (ReferenceEquals(null, other)) return false;
            return other.ComplexDoctorCode == ComplexDoctorCode;
        }

        public override int GetHashCode()
        {
            return ComplexDoctorCode;
        }
    }
}
