using System;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Код вида деятельности с тарифом и периодом действия тарифа.
    /// </summary>
    public class ActivityTypeCodeDTO
    {
        public int ActivityTypeCodeId { get; set; }
        public string ActivityTypeCodeShortName { get; set; }
        public decimal Tariff { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime RecExpireDate { get; set; }
    }
}
