/*
 * Resolves the application directory and recreates an empty temp subfolder under it, which Init
 * must do before any code builds file paths from TmpPath.
 */
using System;
using System.IO;

namespace VELLABEX.Nabivalka.PU6
{
  public class Dirs
  {
    public static string AppDir;
    public static string TmpFolder = "temp";
    public static string TmpPath;

    public static void Init()
    {
      AppDir = AppDomain.CurrentDomain.BaseDirectory;

      string tmpDir = Path.Combine(AppDir, TmpFolder);
      TmpPath = Path.Combine(AppDir, TmpFolder);
      try
      {
        if (Directory.Exists(tmpDir))
        {
          Directory.Delete(tmpDir, true);
        }
        Directory.CreateDirectory(tmpDir); 
      }
      catch (Exception ex)
      {
        // A failed delete or create is only logged, so TmpPath is still set even when the folder
        // is missing.
        Program.Log.Error(ex.Message, ex);
      }
    }
  }
}
