/*
 * Checks the form's two special-mark codes one after the other and independently, so a single form
 * can collect messages for both. Each non-empty code is looked up first. For a profession not from
 * OKRB, the code is then checked as allowed for that profession and activity type. The first
 * failure adds one message and ends the checks for that code. If a relation period between the
 * mark and the profession is found, every experience record that reaches outside it gets its own
 * numbered message.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Отраслевые отметки формы есть в справочнике, допускаются для профессии перечня, а записи о
    /// стаже лежат в периоде связи отметки с профессией, если такая связь задана.
    /// </summary>
    public class SpecialMarkRule : PU6Rule
    {
        private const string UnknownSpecialMarkError = "Отраслевая отметка {0} отсутствует в справочнике.";
        private const string SpecialMarkNotEnabledError = "Отраслевая отметка {0} не допускается для данной профессии (должности).";
        private const string OutOfRelationPeriodError = "период работы выходит за период связи отраслевой отметки {0} с профессией (должностью) {1}.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            CheckSpecialMark(pu6, pu6.SpecialMark1, context, messages);
            CheckSpecialMark(pu6, pu6.SpecialMark2, context, messages);
        }

        private static void CheckSpecialMark(PU6DTO pu6, string specialMarkCode, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (RuleUtils.IsEmpty(specialMarkCode))
            {
                return;
            }

            SpecialMarkDTO specialMark = context.SpecialMarkDB.GetSpecialMark(specialMarkCode);
            if (specialMark == null)
            {
                messages.Add(new RuleMessage(pu6, string.Format(UnknownSpecialMarkError, specialMarkCode)));
                return;
            }

            // OKRB professions skip this permission check and go straight to the relation period.
            if (!pu6.IsOKRB && !context.SpecialMarkDB.IsSpecialMarkEnabledForVELLABEXProfession(specialMark.SpecialMarkId,
                    pu6.ProfessionCode, pu6.ProfessionSubCode, pu6.ActivityTypeCode))
            {
                messages.Add(new RuleMessage(pu6, string.Format(SpecialMarkNotEnabledError, specialMarkCode)));
                return;
            }

            // The profession id comes from the field that matches the profession's source. An
            // unset id means no relation can be looked up, so the code passes.
            int professionId = pu6.IsOKRB ? pu6.ProfessionId : pu6.VELLABEXProfessionId;
            if (BaseDTO.IsNullValue(professionId))
            {
                return;
            }
            Period relationPeriod = context.SpecialMarkDB.GetProfessionToSpMarkRelationPeriod(specialMark.SpecialMarkId, professionId);
            if (relationPeriod == null)
            {
                return;
            }

            // Незаполненные границы связи ее не ограничивают.
            DateTime from = RuleUtils.IsEmpty(relationPeriod.DateFrom) ? DateTime.MinValue : relationPeriod.DateFrom;
            // Example: a relation from 01.01.2020 with no end date makes to DateTime.MaxValue, so
            // only records starting before 01.01.2020 are reported.
            DateTime to = RuleUtils.IsEmpty(relationPeriod.DateTo) ? DateTime.MaxValue : relationPeriod.DateTo;

            List<ActivityPeriodDTO> periods = RuleUtils.GetActivityPeriods(pu6);
            for (int i = 0; i < periods.Count; i++)
            {
                ActivityPeriodDTO period = periods[i];
                // An unset record boundary is never compared. A record with only DateTo set is
                // checked only against the relation's end.
                if ((!RuleUtils.IsEmpty(period.DateFrom) && period.DateFrom < from)
                    || (!RuleUtils.IsEmpty(period.DateTo) && period.DateTo > to))
                {
                    // relationPeriod goes into the text through its own string conversion, and the
                    // prefix numbers records from 1.
                    messages.Add(new RuleMessage(pu6, RuleUtils.GetPeriodPrefix(i)
                        + string.Format(OutOfRelationPeriodError, specialMarkCode, relationPeriod)));
                }
            }
        }
    }
}
