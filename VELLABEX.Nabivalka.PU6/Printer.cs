/*
 * Turns each kind of printable data into HTML through its own renderer and passes it to
 * InternalPrint. InternalPrint shows a splash form while DocOpener converts the HTML to PDF and
 * opens it. Report rows are laid out landscape, and the other overloads use portrait.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.Printing;

namespace VELLABEX.Nabivalka.PU6
{
  public class Printer
  {
    public static void Print(PackDTO packDTO)
    {
      InternalPrint(new PU6PackRenderer().Render(packDTO), PageOrientation.Portrait);
    }

    public static void Print(List<PU6DTO> pu6DTOs)
    {
      InternalPrint(new PU6FormRenderer().Render(pu6DTOs, true).RenderedText, PageOrientation.Portrait);
    }

    public static void Print(List<ValidationResultPrintRow> rows, int Total, int Done, int Errors)
    {
      string errorsReport = new ValidationResultsPrinter().Print(rows, Total, Done, Errors);

      // Only this overload wraps its output with WrapToHtmlDocument, because the PDF step treats
      // its input as a whole document.
      InternalPrint(PrintingHelpers.WrapToHtmlDocument(errorsReport));
    }

    public static void Print(List<PersonDTO> listPerson)
    {
      InternalPrint(new PersonsPrinter().Print(listPerson), PageOrientation.Portrait);
    }

    public static void Print(List<PrintableReportRow> printableReportRows, int reportId, DateTime importDate, string payerFullName)
    {
      InternalPrint(new VELLABEXReportRowsRenderer().Render(printableReportRows, reportId, importDate, payerFullName), PageOrientation.Landscape);
    }

    private static void InternalPrint(string html, PageOrientation pageOrientation = PageOrientation.Portrait)
    {
      // The splash runs on its own thread, so it stays on screen while the conversion blocks this
      // one.
      var splashForm = new SplashForm();

      splashForm.ShowSplashScreen("Формирование печатной формы");

      try
      {
        new DocOpener(Program.Log).OpenPDF(html, pageOrientation);
      }
      finally
      {
        // The splash is closed also when conversion or opening throws.
        splashForm.CloseForm();
      }
    }
  }
}
