using System;
using VELLABEX.Domain.Base;

namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Период дат включительно. Дата окончания, равная null-значению BaseDTO, означает период без
    /// окончания.
    /// </summary>
    public class Period
    {
        public Period(DateTime dateFrom, DateTime dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }

        public DateTime DateFrom { get; private set; }
        public DateTime DateTo { get; private set; }

        private DateTime End
        {
            get { return BaseDTO.IsNullValue(DateTo) ? DateTime.MaxValue.Date : DateTo.Date; }
        }

        /// <summary>
        /// Период целиком лежит внутри этого периода.
        /// </summary>
        public bool Contains(Period period)
        {
            return DateFrom.Date <= period.DateFrom.Date && period.End <= End;
        }

        /// <summary>
        /// Периоды имеют хотя бы один общий день.
        /// </summary>
        public bool IsCross(Period period)
        {
            return DateFrom.Date <= period.End && period.DateFrom.Date <= End;
        }

        public override string ToString()
        {
            return BaseDTO.IsNullValue(DateTo)
                ? string.Format("с {0:dd.MM.yyyy}", DateFrom)
                : string.Format("с {0:dd.MM.yyyy} по {1:dd.MM.yyyy}", DateFrom, DateTo);
        }
    }
}
