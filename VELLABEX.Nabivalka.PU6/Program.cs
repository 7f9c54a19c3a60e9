/*
 * Configures log4net from the application config and sets the WinForms rendering defaults, which
 * must come before any window is created. It then prepares the directories, upgrades the database
 * and loads the actual years into PU6ViewModel, all before MainForm is constructed, and runs that
 * form.
 */
using System;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Forms;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6
{
  public static class Program
  {
    public static readonly ILog Log = LogManager.GetLogger(typeof(Program));

    [STAThread]
    public static void Main()
    {
      XmlConfigurator.Configure();
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      Dirs.Init();
      DatabaseChecking.UpgradeToNewVersion();
      PU6ViewModel.SetYears(new VELLABEXRowDB().GetActualYears());

      Application.Run(new MainForm());
    }
  }
}
