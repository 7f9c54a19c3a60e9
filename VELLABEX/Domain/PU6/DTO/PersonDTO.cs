using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Застрахованное лицо из журнала ЗЛ (tblPU6Person).
    /// </summary>
    public class PersonDTO : BaseDTO
    {
        public PersonDTO()
        {
            PersonId = Long_NullValue;
        }

        public long PersonId { get; set; }
        public string EnsuranceNumber { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }

        /// <summary>
        /// Лицо еще не сохранено в БД.
        /// </summary>
        public override bool IsNew()
        {
            return IsNullValue(PersonId);
        }
    }
}
