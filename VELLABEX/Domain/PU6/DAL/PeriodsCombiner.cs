using System.Collections.Generic;
using System.Linq;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Объединение периодов перечня.
    /// </summary>
    public static class PeriodsCombiner
    {
        /// <summary>
        /// Сливает пересекающиеся и смежные (следующий начинается на другой день после окончания
        /// предыдущего) периоды; результат упорядочен по дате начала. Для null - пустой список.
        /// </summary>
        public static List<Period> Combine(IEnumerable<Period> periods)
        {
            List<Period> result = new List<Period>();
            if (periods == null)
            {
                return result;
            }
            Period current = null;
            foreach (Period period in periods.OrderBy(p => p.DateFrom))
            {
                if (current == null)
                {
                    current = period;
                }
                else if (current.Contains(period))
                {
                    continue;
                }
                else if (current.IsCross(period) || current.DateTo.Date.AddDays(1) == period.DateFrom.Date)
                {
                    current = new Period(current.DateFrom, period.DateTo);
                }
                else
                {
                    result.Add(current);
                    current = period;
                }
            }
            if (current != null)
            {
                result.Add(current);
            }
            return result;
        }
    }
}
