/*
 * Draws caller-set text right-aligned in small italic type at the top of its bounds. GetHeight
 * measures the text wrapped at the printable width, so long text takes several lines, and then
 * adds a fixed gap.
 */
using System.Drawing;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2;

namespace VELLABEX.Nabivalka.Common.CustomPrintModule.PrintBlocks
{
    /// <summary>
    /// Надпись над таблицей на страницах после первой (например, "Продолжение"), справа курсивом.
    /// </summary>
    public class HeaderPrintBlock : PrintBlock
    {
        const float Spacing = 5;

        readonly Font _font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);

        public string Text { get; set; }

        public override float GetHeight(Graphics g, float width)
        {
            return g.MeasureString(Text, _font, (int)width).Height + Spacing;
        }

        public override void Draw(Graphics g, RectangleF bounds, int pageNumber, int pageCount)
        {
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                // No line alignment is set, so the text starts at the top of the bounds and the
                // gap stays below it, before the table.
                g.DrawString(Text, _font, Brushes.Black, bounds, format);
            }
        }
    }
}
