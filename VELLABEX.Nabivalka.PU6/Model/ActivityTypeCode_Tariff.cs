/*
 * Pairs an activity type code with its decimal tariff.
 */
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Model
{
    public class ActivityTypeCode_Tariff
    {
        public string ActivityTypeCode { get; set; }
        public decimal Tariff { get; set; }
    }
}
