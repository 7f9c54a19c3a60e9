/*
 * Keeps one instance, built on first use of the class, that reads the full database version and
 * shortens it for display to its first two dot-separated parts.
 */
namespace VELLABEX.Nabivalka.PU6
{
  using VELLABEX.Nabivalka.PU6.DAL.Client;

  public class PU6Version
  {
    private static readonly PU6Version instance = new PU6Version();

    protected PU6Version()
    {
      var vDb = new VersionDB();
      DBVersion = vDb.GetFullVersion();
      CodeVersion = "4.0";

      var versionStr = DBVersion;

      var arrVersion = versionStr.Split('.');

      // Example: "4.2.17" becomes "4.2"; a value with no dot is shown whole.
      if (arrVersion.Length >= 2)
      {
        versionStr = string.Format("{0}.{1}", arrVersion[0], arrVersion[1]);
      }

      DisplayVersion = versionStr;
    }

    public static PU6Version Instance
    {
      get
      {
        return instance;
      }
    }

    public string DisplayVersion { get; private set; }

    public string CodeVersion { get; private set; }

    public string DBVersion { get; private set; }
  }
}
