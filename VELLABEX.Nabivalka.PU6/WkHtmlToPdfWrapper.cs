using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace VELLABEX.Nabivalka.PU6
{
  /// <summary>
  /// Converts an HTML file to PDF with wkhtmltopdf; the program is taken from the app setting
  /// wkhtmltopdfPath, or found on PATH when the setting is absent.
  /// </summary>
  public class WkHtmlToPdfWrapper
  {
    private readonly PageOrientation _pageOrientation;

    public WkHtmlToPdfWrapper(PageOrientation pageOrientation)
    {
      _pageOrientation = pageOrientation;
    }

    /// <summary>
    /// Returns when the converter has finished; throws if no PDF was written.
    /// </summary>
    public void Start(string htmlPath, string pdfPath)
    {
      string arguments = "--quiet ";
      if (_pageOrientation == PageOrientation.Landscape)
        arguments += "-O Landscape ";
      arguments += "\"" + htmlPath + "\" \"" + pdfPath + "\"";

      var startInfo = new ProcessStartInfo(ConfigurationManager.AppSettings["wkhtmltopdfPath"] ?? "wkhtmltopdf", arguments)
      {
        UseShellExecute = false,
        CreateNoWindow = true,
        RedirectStandardError = true
      };

      string errors;
      using (var process = Process.Start(startInfo))
      {
        errors = process.StandardError.ReadToEnd();
        process.WaitForExit();
      }

      if (!File.Exists(pdfPath))
        throw new InvalidOperationException("Не удалось сформировать PDF: " + errors);
    }
  }
}
