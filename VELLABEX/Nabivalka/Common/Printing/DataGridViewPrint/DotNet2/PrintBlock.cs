using System.Drawing;

namespace VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2
{
    /// <summary>
    /// Блок, печатаемый над или под таблицей (заголовок, колонтитул).
    /// </summary>
    public abstract class PrintBlock
    {
        /// <summary>
        /// Высота блока при ширине области печати width.
        /// </summary>
        public abstract float GetHeight(Graphics g, float width);

        /// <summary>
        /// Рисует блок в bounds. Номера страниц начинаются с 1.
        /// </summary>
        public abstract void Draw(Graphics g, RectangleF bounds, int pageNumber, int pageCount);
    }
}
