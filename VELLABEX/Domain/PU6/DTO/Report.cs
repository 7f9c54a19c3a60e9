using System;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Принятый перечень рабочих мест с датой ответа и датой импорта.
    /// </summary>
    public class Report
    {
        public int ReportId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ReplyFormDate { get; set; }
        public DateTime ImportDate { get; set; }
    }
}
