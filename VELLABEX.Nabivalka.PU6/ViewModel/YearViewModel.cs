namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class YearViewModel
    {
        public int Year { get; set; }

        public override string ToString()
        {
            // Year 0 stands for "all years" and shows as an empty item.
            return Year > 0 ? Year.ToString() : string.Empty;
        }
    }
}
