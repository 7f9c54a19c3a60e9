namespace VELLABEX.Nabivalka.PU6.BLL
{
    /// <summary>
    /// Totals for a year and quarter.
    /// </summary>
    internal class LastQuarterInfo
    {
        /// <summary>
        /// Первые переменные класса - год и квартал, 
        /// последние 4 - рассчетные по последнему перечислению.
        /// </summary>
        public int Year { get; set; }
        public int Quarter { get; set; }
        public int FormsCount { get; set; }
        public decimal PaymentSum { get; set; }
        public decimal ContributionSum { get; set; }
        public decimal Contribution { get; set; }
    }
}
