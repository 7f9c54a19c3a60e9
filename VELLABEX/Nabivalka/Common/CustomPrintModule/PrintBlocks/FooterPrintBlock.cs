/*
 * Draws the text "page N of M" in small sans-serif type in the bottom-right corner of its bounds.
 * The height it reports is one line of the font plus a fixed gap. Far line alignment puts the text
 * at the bottom, so the gap is left empty above it, between the table and the footer.
 */
using System.Drawing;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2;

namespace VELLABEX.Nabivalka.Common.CustomPrintModule.PrintBlocks
{
    /// <summary>
    /// Нижний колонтитул: "Страница N из M" справа.
    /// </summary>
    public class FooterPrintBlock : PrintBlock
    {
        const float Spacing = 5;

        readonly Font _font = new Font(FontFamily.GenericSansSerif, 8);

        public override float GetHeight(Graphics g, float width)
        {
            return _font.GetHeight(g) + Spacing;
        }

        public override void Draw(Graphics g, RectangleF bounds, int pageNumber, int pageCount)
        {
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Far;
                // The page number and page count come from the caller. The printing provider
                // passes the 1-based index and the total number of pages in its layout.
                g.DrawString(string.Format("Страница {0} из {1}", pageNumber, pageCount), _font, Brushes.Black, bounds, format);
            }
        }
    }
}
