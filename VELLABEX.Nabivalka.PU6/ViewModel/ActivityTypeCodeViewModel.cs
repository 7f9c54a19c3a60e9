/*
 * Wraps one activity type code so a list control can show it as text; a null code shows as an
 * empty item.
 */
namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class ActivityTypeCodeViewModel
    {
        public ActivityTypeCodeViewModel(string activityTypeCode)
        {
            ActivityTypeCode = activityTypeCode;
        }

        public string ActivityTypeCode { get; set; }

        public override string ToString()
        {
            return ActivityTypeCode ?? string.Empty;
        }
    }
}
