using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    public static class DataImport
    {
        public static bool ImportDataPackage(IWin32Window owner)
        {
            return false;
        }

        public static bool ImportReportFile(IWin32Window owner)
        {
            return false;
        }
    }
}
