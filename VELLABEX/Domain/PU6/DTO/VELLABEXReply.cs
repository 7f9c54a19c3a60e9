using System;
using System.Collections.Generic;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Ответ на перечень: статус и сообщения об ошибках по номерам строк (0 - без строки).
    /// </summary>
    public class VELLABEXReply
    {
        public VELLABEXReply()
        {
            Messages = new Dictionary<int, string>();
        }

        public int ReplyId { get; set; }
        public int ReportId { get; set; }
        public ReplyStatusEnum Status { get; set; }
        public DateTime Date { get; set; }
        public Dictionary<int, string> Messages { get; private set; }
    }
}
