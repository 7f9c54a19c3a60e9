using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Сообщение правила о нарушении в форме ПУ-6 или в пачке.
    /// </summary>
    public class RuleMessage
    {
        public RuleMessage(PU6DTO pu6, string text)
        {
            PU6 = pu6;
            Text = text;
        }

        /// <summary>
        /// Сообщение о пачке в целом. PU6 у него - пустая форма с годом, кварталом и типом пачки,
        /// чтобы сообщения о пачке выводились так же, как о формах.
        /// </summary>
        public RuleMessage(PackDTO pack, string text)
            : this(new PU6DTO
            {
                PU6PackId = pack.PU6PackId,
                PU6Type = pack.PU6Type,
                Year = pack.Year,
                Quarter = pack.Quarter,
                EnsuranceNum = string.Empty,
                LName = string.Empty,
                FName = string.Empty,
                MName = string.Empty
            }, text)
        {
            Pack = pack;
        }

        public PU6DTO PU6 { get; private set; }

        /// <summary>
        /// Пачка, если сообщение относится к пачке, иначе null.
        /// </summary>
        public PackDTO Pack { get; private set; }

        public string Text { get; private set; }
    }
}
