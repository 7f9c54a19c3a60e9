using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Настройки программы (tblPU6Param): руководитель, телефон и значения по умолчанию для новой формы.
    /// </summary>
    public class PU6ParamsDTO
    {
        public PU6ParamsDTO()
        {
            DefaultYear = BaseDTO.Int_NullValue;
            DefaultQuarter = BaseDTO.Int_NullValue;
        }

        public string ChiefFIO { get; set; }
        public string Phone { get; set; }
        public int DefaultYear { get; set; }
        public int DefaultQuarter { get; set; }
        public PU6Type DefaultPU6Type { get; set; }
    }
}
