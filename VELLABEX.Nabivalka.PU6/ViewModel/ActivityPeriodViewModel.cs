/*
 * Holds one activity period for data binding: two dates, profession and activity codes, two
 * special marks and two bounded integer extras. Each setter normalizes its input, ignores
 * unchanged values and raises PropertyChanged with the property name so a bound view refreshes.
 * Validation messages are kept in a private dictionary keyed by property name. Only the DateTo
 * setter writes to it, and the IDataErrorInfo indexer reads it back, so the order check is
 * re-evaluated only when DateTo changes, not when DateFrom does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class ActivityPeriodViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public ActivityPeriodViewModel()
        {
            // Starts the id at whatever BaseDTO.GetNullValue returns when given the default long
            // value.
            PU6AId = BaseDTO.GetNullValue(PU6AId);
        }

        public long PU6AId { get; set; }

        private DateTime? dateFrom;
        public DateTime? DateFrom
        {
            get { return dateFrom; }
            set
            {
                // null, DateTime.MinValue and BaseDTO.DateTime_NullValue all become null, so the
                // view shows an empty date instead of a marker value.
                DateTime? v = (value == null || value == DateTime.MinValue || value == BaseDTO.DateTime_NullValue)
                          ? null
                          : value;

                // The comparison uses the normalized value, so assigning MinValue while the field
                // is already null raises no event.
                if (DateFrom != v)
                {
                    dateFrom = v;
                    NotifyPropertyChanged("DateFrom");
                }

            }
        }

        private DateTime? dateTo;
        public DateTime? DateTo
        {
            get { return dateTo; }
            set
            {
                DateTime? v = (value == null || value == DateTime.MinValue || value == BaseDTO.DateTime_NullValue)
                          ? null
                          : value;

                if (DateTo != v)
                {
                    dateTo = v;
                    // An error is recorded only when both dates are set and DateTo is earlier.
                    // Equal dates pass. For example, with DateFrom on the 10th, setting DateTo to
                    // the 9th stores an error under "DateTo", and changing it to the 10th removes
                    // that error.
                    if ((dateTo != null) && (dateFrom != null) && (dateTo < dateFrom))
                    {
                        // AddError keeps the first message if the key already exists, so repeated
                        // bad values do not replace it.
                        AddError("DateTo", "Начало периода должно быть меньше конца");
                    }
                    else
                    {
                        RemoveError("DateTo");
                    }
                    NotifyPropertyChanged("DateTo");
                }

            }
        }

        private string professionName;
        public string ProfessionName
        {
            get { return professionName; }
            set
            {
                if (ProfessionName != value)
                {
                    professionName = value;
                    NotifyPropertyChanged("ProfessionName");
                }

            }
        }

        private string professionCode;
        public string ProfessionCode
        {
            get { return professionCode; }
            set
            {
                if (ProfessionCode != value)
                {
                    professionCode = value;
                    NotifyPropertyChanged("ProfessionCode");
                }

            }
        }

        private string activityTypeCode;
        public string ActivityTypeCode
        {
            get { return activityTypeCode; }
            set
            {
                if (ActivityTypeCode != value)
                {
                    activityTypeCode = value;
                    NotifyPropertyChanged("ActivityTypeCode");
                }

            }
        }

        private string specialMark1;
        public string SpecialMark1
        {
            get { return specialMark1; }
            set
            {
                if (SpecialMark1 != value)
                {
                    specialMark1 = value;
                    NotifyPropertyChanged("SpecialMark1");
                }

            }
        }

        private string specialMark2;
        public string SpecialMark2
        {
            get { return specialMark2; }
            set
            {
                if (SpecialMark2 != value)
                {
                    specialMark2 = value;
                    NotifyPropertyChanged("SpecialMark2");
                }

            }
        }

        public static readonly int MaxExtra1 = 999;
        private int? extra1;
        public int? Extra1
        {
            get { return extra1; }
            set
            {
                if (Extra1 != value)
                {
                    // Out-of-range values are stored as null instead of being clamped: 999 is
                    // kept, while 1000 or -1 becomes null. The change check compares the raw
                    // input, so assigning 1000 while the field is null still raises Extra1 even
                    // though the stored value stays null.
                    extra1 = (value == null || value < 0 || value > MaxExtra1) ? null : value;
                    NotifyPropertyChanged("Extra1");
                }

            }
        }

        public static readonly int MaxExtra2 = 59;
        private int? extra2;
        public int? Extra2
        {
            get { return extra2; }
            set
            {
                if (Extra2 != value)
                {
                    // This uses the same rule with an upper bound of 59: 0 through 59 are kept,
                    // and 60 becomes null.
                    extra2 = (value == null || value < 0 || value > MaxExtra2) ? null : value;
                    NotifyPropertyChanged("Extra2");
                }

            }
        }

        #region INotifyPropertyChanged, IDataErrorInfo

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Публикация изменения свойства
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // The null check prevents invoking the event when no view has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Словарь с ошибками
        /// </summary>
        private Dictionary<string, string> errors = new Dictionary<string, string>();

        /// <summary>
        /// No descriptions in MSDN
        /// </summary>
        public string Error
        {
            get
            {
                // Reports only a message stored under the empty key. This class never adds one
                // itself, so the result is null unless a caller passes "" to AddError.
                return (errors.ContainsKey("")) ? errors[""] : null;
            }
        }

        /// <summary>
        /// Validate parameter value
        /// </summary>
        /// <param name="columnName">Имя колонки</param>
        /// <returns>Возвращает null или сообщение об ошибке</returns>
        public string this[string columnName]
        {
            get
            {
                // Returns the stored message for the property, or null, which binding treats as
                // valid.
                return (errors.ContainsKey(columnName)) ? errors[columnName] : null;
            }
        }
        /// <summary>
        /// Добавление соощения об ошибке
        /// </summary>
        /// <param name="columnName">Колонка с ошибкой</param>
        /// <param name="info">сообщение об ошибке</param>
        public void AddError(string columnName, string info)
        {
            // If the column already has a message, the new one is ignored rather than overwriting
            // it.
            if (!errors.ContainsKey(columnName))
                errors.Add(columnName, info);
        }
        /// <summary>
        /// Удалить сообщение об ошибке
        /// </summary>
        /// <param name="columnName">Колонка с ошибкой</param>
        public void RemoveError(string columnName)
        {
            if (errors.ContainsKey(columnName))
                errors.Remove(columnName);
        }
        /// <summary>
        /// Очистить все ошибки
        /// </summary>
        public void ClearError()
        {
            // Removes every message but raises no PropertyChanged, so a bound view keeps showing
            // old errors until some property notifies.
            errors.Clear();
        }
        #endregion
    }
}
