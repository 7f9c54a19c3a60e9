/*
 * Wraps a special mark for display in a list; an unset mark shows as an empty item.
 */
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class SpecialMarkViewModel
    {
        public PU6SpecialMarkModel SpecialMark { get; set; }

        public override string ToString()
        {
            return SpecialMark != null ? SpecialMark.ToString() : string.Empty;
        }
    }
}
