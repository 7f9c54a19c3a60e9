using System;
using System.Collections.Generic;
using System.Globalization;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// Профессия (должность) формы есть в справочнике ОКРБ или перечня, а в исходной,
    /// корректирующей и на назначение пенсии еще и действует в отчетном периоде (с 1 января года до
    /// конца квартала, как при выборе профессии в редакторе формы).
    /// </summary>
    public class ProfessionRule : PU6Rule
    {
        private const string FillProfessionCodeError = "Код профессии (должности) должен быть заполнен.";
        private const string UnknownProfessionError = "Профессия (должность) с кодом {0} отсутствует в справочнике.";
        private const string ProfessionNotActualError = "Профессия (должность) с кодом {0} не действует в отчетном периоде.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            if (BaseDTO.IsNullValue(pu6.ProfessionCode))
            {
                messages.Add(new RuleMessage(pu6, FillProfessionCodeError));
                return;
            }

            ProfessionDTO profession = context.ProfessionDB.GetProfession(pu6.ProfessionCode, pu6.ProfessionSubCode, pu6.IsOKRB);
            if (profession == null)
            {
                messages.Add(new RuleMessage(pu6, string.Format(UnknownProfessionError, GetProfessionCodeString(pu6))));
                return;
            }

            if (RuleUtils.IsQuarterType(pu6.PU6Type))
            {
                DateTime start = RuleUtils.GetReportStartDate(pu6);
                DateTime end = RuleUtils.GetReportEndDate(pu6);
                if (profession.BeginDate > end || (!RuleUtils.IsEmpty(profession.RecExpireDate) && profession.RecExpireDate < start))
                {
                    messages.Add(new RuleMessage(pu6, string.Format(ProfessionNotActualError, GetProfessionCodeString(pu6))));
                }
            }
        }

        /// <summary>
        /// Код ОКРБ, у профессии перечня - с кодом группы через точку (1234.5).
        /// </summary>
        private static string GetProfessionCodeString(PU6DTO pu6)
        {
            string code = pu6.ProfessionCode.ToString(CultureInfo.InvariantCulture);
            if (!pu6.IsOKRB && !BaseDTO.IsNullValue(pu6.ProfessionSubCode))
            {
                code += "." + pu6.ProfessionSubCode.ToString(CultureInfo.InvariantCulture);
            }
            return code;
        }
    }
}
