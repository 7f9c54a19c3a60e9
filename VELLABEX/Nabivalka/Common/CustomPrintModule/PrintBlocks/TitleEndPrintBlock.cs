/*
 * Draws a title, fixed at construction together with its colour, centred in bold 14-point
 * sans-serif. GetHeight measures the text wrapped at the given width and adds 15 units. Draw
 * aligns the text only horizontally, so those 15 units stay empty below it as space before the
 * table.
 */
using System.Drawing;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2;

namespace VELLABEX.Nabivalka.Common.CustomPrintModule.PrintBlocks
{
    /// <summary>
    /// Заголовок первой страницы: текст крупным жирным шрифтом по центру, с отступом до таблицы.
    /// </summary>
    public class TitleEndPrintBlock : PrintBlock
    {
        const float Spacing = 15;

        readonly string _text;
        readonly Color _color;
        readonly Font _font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);

        public TitleEndPrintBlock(string text, Color color)
        {
            _text = text;
            _color = color;
        }

        public override float GetHeight(Graphics g, float width)
        {
            return g.MeasureString(_text, _font, (int)width).Height + Spacing;
        }

        public override void Draw(Graphics g, RectangleF bounds, int pageNumber, int pageCount)
        {
            // A brush in the chosen colour is created and disposed on each draw, unlike the other
            // blocks, which use the shared black brush.
            using (SolidBrush brush = new SolidBrush(_color))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                g.DrawString(_text, _font, brush, bounds, format);
            }
        }
    }
}
