/*
 * Reports a form whose profession has a labour-character entry that is not found in the reference
 * when looked up by its code and type code. A form with no profession object, or with a profession
 * that has no such entry, passes without any message.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Характер труда профессии формы, если указан, есть в справочнике характеров труда.
    /// </summary>
    public class ProfessionDetailRule : PU6Rule
    {
        private const string UnknownProfessionDetailError = "Характер труда с кодом {0} (справочник {1}) отсутствует в справочнике.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            ProfessionDetailDTO detail = pu6.ProfessionDTO != null ? pu6.ProfessionDTO.ProfessionDetail : null;
            if (detail == null)
            {
                return;
            }

            // Only a null lookup result counts as unknown. The message shows both codes so the
            // user can see which pair was searched for.
            if (context.ProfessionDetailDB.GetProfessionDetail(detail.ProfessionDetailCode, detail.ProfessionDetailTypeCode) == null)
            {
                messages.Add(new RuleMessage(pu6, string.Format(UnknownProfessionDetailError,
                    detail.ProfessionDetailCode, detail.ProfessionDetailTypeCode)));
            }
        }
    }
}
