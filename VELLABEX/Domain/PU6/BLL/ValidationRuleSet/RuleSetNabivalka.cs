/*
 * Builds fixed lists of form rules and pack rules once, in the constructor, and exposes them to
 * the caller. The payer registration and liquidation date rules for forms and packs are added only
 * when the constructor flag is set.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.BLL.ValidationRule;

namespace VELLABEX.Domain.PU6.BLL.ValidationRuleSet
{
    /// <summary>
    /// Правила, по которым программа заполнения проверяет формы ПУ-6 и пачки.
    /// </summary>
    public class RuleSetNabivalka
    {
        /// <param name="checkRegAndLiqDates">Проверять ли даты регистрации и ликвидации плательщика.</param>
        public RuleSetNabivalka(bool checkRegAndLiqDates)
        {
            PU6Rules = new List<PU6Rule>
            {
                new EnsuranceNumberRule(),
                new PersonRule(),
                new PhoneRule(),
                new ProfessionRule(),
                new ProfessionDetailRule(),
                new SpecialMarkRule(),
                new ActivityTypeCodeRule(),
                new ActivityPeriodCountRule(),
                new ActivityPeriodDatesRule(),
                new ActualPeriodsRule(),
                new PeriodActivityTypeCodeRule(),
                new Extra2Rule(),
                new ContributionRule(),
                new AverageSalaryRule()
            };
            PackRules = new List<PackRule>
            {
                new PackTotalsRule(),
                new PackFormsRule()
            };

            if (checkRegAndLiqDates)
            {
                // Added after all the others, so when the flag is set these are the last rule in
                // each list.
                PU6Rules.Add(new PayerRegAndLiqDatesRule());
                PackRules.Add(new PackPayerRegAndLiqDatesRule());
            }
        }

        /// <summary>
        /// The setter is private, but the lists themselves stay mutable, so a caller can still add
        /// or remove rules.
        /// </summary>
        public List<PU6Rule> PU6Rules { get; private set; }

        public List<PackRule> PackRules { get; private set; }
    }
}
