using System;
using System.Diagnostics;
using System.IO;
using log4net;

namespace VELLABEX.Nabivalka.PU6
{
  public class DocOpener
  {
    private readonly ILog _log;

    public DocOpener(ILog log)
    {
      _log = log;
    }

    public void OpenInBrowser(string html)
    {
      string tempFileName = GenerateFileName(".html");
      File.WriteAllText(tempFileName, html);

      Process.Start(tempFileName);
    }

    public void OpenPDF(string html, PageOrientation pageOrientation = PageOrientation.Portrait)
    {
      // under illusion that html contains proper and valid html and not some fragment

      // A unique part beside the seconds keeps two documents of the same second apart.
      string uniqueName = UnixTimeStamp() + "_" + Guid.NewGuid().ToString("N");

      string tempFileName = Path.Combine(Dirs.TmpPath, uniqueName);
      File.WriteAllText(tempFileName + ".html", html);

      // The HTML must be fully written to disk before conversion, and the PDF must exist before it
      // is handed to the shell to open.
      var wrapper = new WkHtmlToPdfWrapper(pageOrientation);

      wrapper.Start(tempFileName + ".html", tempFileName + ".pdf");

      // Under Mono on Linux starting the document itself fails ("Access denied"), so xdg-open opens it.
      if (Environment.OSVersion.Platform == PlatformID.Unix)
        Process.Start("xdg-open", "\"" + tempFileName + ".pdf\"");
      else
        Process.Start(tempFileName + ".pdf");
    }

    public string GenerateFileName(string extension)
    {
      // The extension is accepted with or without a leading dot, so ".html" and "html" both give
      // "<seconds>_<unique>.html".
      string fileName = UnixTimeStamp() + "_" + Guid.NewGuid().ToString("N") + "." + extension.Replace(".", "");
      return Path.Combine(Dirs.TmpPath, fileName);
    }

    public int UnixTimeStamp()
    {
      // Seconds since 1970 in UTC, cast to int.
      return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }
  }
}
