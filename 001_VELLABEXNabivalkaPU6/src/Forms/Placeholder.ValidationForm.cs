using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    public class ValidationForm : Form
    {
        public ValidationForm(ValidationViewModel viewModel)
        {
        }
    }
}
