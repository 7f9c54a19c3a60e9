/*
 * Holds one month's charges for a grid row and raises PropertyChanged only when a property really
 * changes. Setting Tariff or PaymentSum recomputes ContributionSum, and its setter raises its own
 * notification, so a bound grid also refreshes the derived column. A row whose tariff is zero or
 * negative, such as the total row, is never recalculated and keeps whatever ContributionSum is
 * assigned to it.
 */
using System;
using System.ComponentModel;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    /// <summary>
    /// Строка начислений за месяц (или строка ИТОГО)
    /// </summary>
    public class ChargeViewModel : INotifyPropertyChanged
    {
        private string month;
        private decimal tariff;
        private decimal? paymentSum;
        private decimal? contributionSum;
        private decimal? paidContribution;
        private bool isEdit;

        public long PU6CId { get; set; }

        public string Month
        {
            get { return month; }
            set
            {
                // Comparing before assigning stops an unchanged value from raising
                // PropertyChanged, so re-setting the same month causes no notification.
                if (Month != value)
                {
                    month = value;
                    NotifyPropertyChanged("Month");
                }
            }
        }

        /// <summary>
        /// Тариф в процентах
        /// </summary>
        public decimal Tariff
        {
            get { return tariff; }
            set
            {
                if (Tariff != value)
                {
                    tariff = value;
                    NotifyPropertyChanged("Tariff");
                    // Recalculation runs after the Tariff notification, so listeners see Tariff
                    // change first and then ContributionSum.
                    CalculateContributionSum();
                }
            }
        }

        public decimal? PaymentSum
        {
            get { return paymentSum; }
            set
            {
                if (PaymentSum != value)
                {
                    paymentSum = value;
                    NotifyPropertyChanged("PaymentSum");
                    // A cleared (null) payment also clears ContributionSum here, as long as the
                    // row has a positive tariff.
                    CalculateContributionSum();
                }
            }
        }

        public decimal? ContributionSum
        {
            get { return contributionSum; }
            set
            {
                if (ContributionSum != value)
                {
                    contributionSum = value;
                    NotifyPropertyChanged("ContributionSum");
                }
            }
        }

        public decimal? PaidContribution
        {
            get { return paidContribution; }
            set
            {
                if (PaidContribution != value)
                {
                    paidContribution = value;
                    NotifyPropertyChanged("PaidContribution");
                }
            }
        }

        /// <summary>
        /// Месяц входит в периоды деятельности и доступен для ввода
        /// </summary>
        public bool IsEdit
        {
            get { return isEdit; }
            set
            {
                if (IsEdit != value)
                {
                    isEdit = value;
                    NotifyPropertyChanged("IsEdit");
                }
            }
        }

        /// <summary>
        /// Взносы = выплаты * тариф / 100, до копеек. Строка без тарифа (строка ИТОГО) не пересчитывается,
        /// её суммы задаются извне.
        /// </summary>
        private void CalculateContributionSum()
        {
            if (Tariff > 0)
            {
                // Example: PaymentSum 100.50 at Tariff 1 gives 1.005, which rounds away from zero
                // to 1.01 (banker's rounding would give 1.00). PaymentSum 1234.57 at Tariff 34
                // gives 419.7538, which becomes 419.75.
                ContributionSum = PaymentSum.HasValue
                    ? Math.Round(PaymentSum.Value * Tariff / 100, 2, MidpointRounding.AwayFromZero)
                    : (decimal?)null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised while no handler is subscribed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
