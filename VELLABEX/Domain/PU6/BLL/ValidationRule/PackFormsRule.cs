using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Каждая форма пачки относится к ее году и кварталу, а тип формы входит в тип пачки
    /// (их строковые коды совпадают, как при распределении форм по пачкам).
    /// </summary>
    public class PackFormsRule : PackRule
    {
        private const string FormNotMatchPackError = "Форма не соответствует пачке № {0} по типу формы, году или кварталу.";

        public override void Check(PackDTO pack, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (pack.PU6Forms == null)
            {
                return;
            }

            foreach (PU6DTO pu6 in pack.PU6Forms)
            {
                if (PU6TypeConverter.ToStr(pu6.PU6Type) != PU6TypeConverter.ToStr(pack.PU6Type)
                    || pu6.Year != pack.Year || pu6.Quarter != pack.Quarter)
                {
                    messages.Add(new RuleMessage(pu6, string.Format(FormNotMatchPackError, pack.PackNum)));
                }
            }
        }
    }
}
