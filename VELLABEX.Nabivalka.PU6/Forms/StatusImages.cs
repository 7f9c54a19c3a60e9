/*
 * Draws a 16×16 antialiased icon for a PU6ValidStatus: a green disc with a white tick for VALID, a
 * red disc with a white cross for INVALID, and a grey ring for any other value. The Graphics and
 * the Pen are disposed before returning; the Bitmap is not, so the caller owns it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Значки статуса проверки: у формы в таблице главного окна и у пачки в окне контроля
    /// </summary>
    internal static class StatusImages
    {
        public static Image Create(PU6ValidStatus status)
        {
            var bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.White, 2))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                switch (status)
                {
                    case PU6ValidStatus.VALID:
                        // A 14-pixel disc starting at (1,1) leaves a one-pixel margin inside the
                        // 16-pixel image.
                        graphics.FillEllipse(Brushes.ForestGreen, 1, 1, 14, 14);
                        // The tick runs down from (4,8) to (7,11), then up to (12,5).
                        graphics.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 5) });
                        break;
                    case PU6ValidStatus.INVALID:
                        graphics.FillEllipse(Brushes.Firebrick, 1, 1, 14, 14);
                        graphics.DrawLine(pen, 5, 5, 11, 11);
                        graphics.DrawLine(pen, 11, 5, 5, 11);
                        break;
                    default:
                        // The same pen is reused, made grey and thinner, for an outline with no
                        // fill.
                        pen.Color = Color.Gray;
                        pen.Width = 1.5f;
                        graphics.DrawEllipse(pen, 2, 2, 12, 12);
                        break;
                }
            }
            return bitmap;
        }
    }
}
