using System;
using VELLABEX.Domain.PU6.DAL;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Справочники и данные, по которым правила проверяют формы ПУ-6.
    /// </summary>
    public class PU6ValidationContext
    {
        public PU6ValidationContext(ISpecialMarkDB specialMarkDB, IActivityTypeCodeDB activityTypeCodeDB,
            IProfessionDB professionDB, IProfessionDetailDB professionDetailDB, IPPSRowDB rowDB,
            IAverageSalaryDB averageSalaryDB, IPersonDB personDB, Version version)
        {
            SpecialMarkDB = specialMarkDB;
            ActivityTypeCodeDB = activityTypeCodeDB;
            ProfessionDB = professionDB;
            ProfessionDetailDB = professionDetailDB;
            RowDB = rowDB;
            AverageSalaryDB = averageSalaryDB;
            PersonDB = personDB;
            Version = version;
        }

        /// <summary>
        /// Отраслевые отметки и периоды их связи с профессиями.
        /// </summary>
        public ISpecialMarkDB SpecialMarkDB { get; private set; }

        /// <summary>
        /// Коды вида деятельности с тарифами.
        /// </summary>
        public IActivityTypeCodeDB ActivityTypeCodeDB { get; private set; }

        public IProfessionDB ProfessionDB { get; private set; }

        /// <summary>
        /// Характеры труда профессий.
        /// </summary>
        public IProfessionDetailDB ProfessionDetailDB { get; private set; }

        /// <summary>
        /// Строки перечней: актуальные периоды профессий.
        /// </summary>
        public IPPSRowDB RowDB { get; private set; }

        public IAverageSalaryDB AverageSalaryDB { get; private set; }

        /// <summary>
        /// Журнал ЗЛ.
        /// </summary>
        public IPersonDB PersonDB { get; private set; }

        /// <summary>
        /// Версия формата данных проверяемых форм.
        /// </summary>
        public Version Version { get; private set; }
    }
}
