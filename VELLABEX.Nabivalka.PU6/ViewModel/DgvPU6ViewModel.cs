/*
 * Holds one form row for the operator grid. LoadFromDTO copies the form's id, type, period, fill
 * date, person details, activity code and tariff from a PU6DTO. IsCheck and PU6ValidStatus are set
 * separately, and each raises PropertyChanged when its value changes, so the check box and status
 * cells update. The other properties raise no notification.
 */
using System;
using System.ComponentModel;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    /// <summary>
    /// Строка таблицы форм ПУ-6 в операторском режиме
    /// </summary>
    public class DgvPU6ViewModel : INotifyPropertyChanged
    {
        private bool isCheck;
        private PU6ValidStatus pu6ValidStatus;

        public long PU6Id { get; set; }

        /// <summary>
        /// Отмечена ли форма флажком
        /// </summary>
        public bool IsCheck
        {
            get { return isCheck; }
            set
            {
                if (IsCheck != value)
                {
                    isCheck = value;
                    NotifyPropertyChanged("IsCheck");
                }
            }
        }

        public PU6ValidStatus PU6ValidStatus
        {
            get { return pu6ValidStatus; }
            set
            {
                if (PU6ValidStatus != value)
                {
                    pu6ValidStatus = value;
                    NotifyPropertyChanged("PU6ValidStatus");
                }
            }
        }

        public PU6Type PU6Type { get; set; }

        public string PU6TypeString
        {
            // Shows the pack code, not the form code: an InitialDebitor form shows "И", the same
            // as an Initial one.
            get { return PU6TypeConverter.ToStr(PU6Type); }
        }

        public int Year { get; set; }
        public int Quarter { get; set; }
        public DateTime FillDate { get; set; }
        public string EnsuranceNumber { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string ActivityTypeCode { get; set; }
        public decimal Tariff { get; set; }

        /// <summary>
        /// Leaves IsCheck and PU6ValidStatus untouched, so a reloaded row keeps its check mark and
        /// status. pu6 is dereferenced directly and must not be null.
        /// </summary>
        public void LoadFromDTO(PU6DTO pu6)
        {
            PU6Id = pu6.PU6Id;
            PU6Type = pu6.PU6Type;
            Year = pu6.Year;
            Quarter = pu6.Quarter;
            FillDate = pu6.FillDate;
            EnsuranceNumber = pu6.EnsuranceNum;
            LastName = pu6.LName;
            FirstName = pu6.FName;
            MiddleName = pu6.MName;
            ActivityTypeCode = pu6.ActivityTypeCode;
            Tariff = pu6.Tariff;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
