using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    public class SettingsForm : Form
    {
    }
}
