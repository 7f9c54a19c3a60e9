using Microsoft.Win32;
using System;

namespace VELLABEX.Nabivalka.PU6
{
  /// <summary>
  /// Temporarily overrides the Internet Explorer page-setup values in the registry and keeps the
  /// user's previous values so they can be written back.
  /// </summary>
  public class RegistrySettings
  {
    private static BrowserPrintSettings _currentBrowserPrintSettings;

    private class BrowserPrintSettings
    {
      public string Header = "";
      public string Footer = "";
      public string Margin_top = "0.55";//или "0" - для доукомплектовки
      public string Margin_bottom = "0.7";//или "0" - для доукомплектовки
    }

    public static void ClearBrowserPrintHeaderAndFooter()
    {
      // The returned previous values are stored so RestoreUserBrowserPrintSettings can put them
      // back; call this before restoring.
      _currentBrowserPrintSettings = SetBrowserPrintHeaderAndFooterRegistryKeys(new BrowserPrintSettings());
    }

    public static void RestoreUserBrowserPrintSettings()
    {
      // Nothing is restored when the user's values could not be read.
      if (_currentBrowserPrintSettings != null)
        SetBrowserPrintHeaderAndFooterRegistryKeys(_currentBrowserPrintSettings);
    }
    
    /// <summary>
    /// Returns the values found before writing; if anything throws, the error is only logged and
    /// null is returned instead.
    /// </summary>
    private static BrowserPrintSettings SetBrowserPrintHeaderAndFooterRegistryKeys(BrowserPrintSettings printSettings)
    {
      RegistryKey key = null;
      try
      {
        // Starts from defaults, so a value absent from the registry is restored as the default.
        var prevSettings = new BrowserPrintSettings();

        string keyName = "Software\\\\Microsoft\\\\Internet Explorer\\\\PageSetup";

        //  прописываем в реестр текущего пользователя
        key = Registry.CurrentUser.OpenSubKey(keyName, true);
        //  не смогли открыть ключ текущего пользователя, то пробуем записать вглобальный
        if (key == null)
          key = Registry.LocalMachine.OpenSubKey(keyName, true);

        object header = key.GetValue("header");
        if (header != null)
          prevSettings.Header = header.ToString();

        object footer = key.GetValue("footer");
        if (footer != null)
          prevSettings.Footer = footer.ToString();

        var margin_top = key.GetValue("margin_top");
        if (margin_top != null && margin_top.ToString() != "0.55")//без этого будет слишком много пробелов сверху
          prevSettings.Margin_top = margin_top.ToString();

        var margin_bottom = key.GetValue("margin_bottom");
        if (margin_bottom != null && margin_bottom.ToString() != "0.7")//без этого будет слишком много пробелов cнизу
          prevSettings.Margin_bottom = margin_bottom.ToString();

        // All values are written as strings, which is the form they are read back in.
        key.SetValue("header", printSettings.Header);//если все, что есть в .Header, нормально воспринимается реестром
        key.SetValue("footer", printSettings.Footer);

        key.SetValue("margin_top", printSettings.Margin_top);//единицы измерения - дюймы; хотя есть подозрения, что миллиметры

        key.SetValue("margin_bottom", printSettings.Margin_bottom);


        key.SetValue("", 12); //хороший глюк; печатать из реестра почему-то можно начиная только с definédFont = 12point
        return prevSettings;
      }
      catch (Exception ex)
      {
        Program.Log.Error(ex);
      }
      finally
      {
        if (key != null)
          key.Close();
      }
      return null;
    }
  }
}
