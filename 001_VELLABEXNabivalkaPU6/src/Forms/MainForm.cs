using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "ПУ-6, версия " + PU6Version.Instance.DisplayVersion;
        }
    }
}
