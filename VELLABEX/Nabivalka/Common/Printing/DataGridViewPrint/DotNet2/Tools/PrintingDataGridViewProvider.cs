/*
 * Lays out a DataGridView over printed pages and draws it through a PrintDocument. Create
 * subscribes to BeginPrint and PrintPage. BeginPrint drops the cached layout. The first PrintPage
 * of each run rebuilds it: visible rows, column partitions fitted to the page width, row and
 * header heights shared by all partitions, and finally pages as pairs of partition and row band,
 * in one of two orders. Each PrintPage call then draws one cached page. The page cursor lives in
 * fields, so one instance can serve only one print run at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2.Tools
{
    /// <summary>
    /// Печатает видимые строки и столбцы DataGridView в PrintDocument постранично. Заголовки
    /// столбцов повторяются на каждой странице. Столбцы, не поместившиеся по ширине страницы,
    /// переносятся в следующую часть (partition), которая печатается на отдельных страницах.
    /// </summary>
    public class PrintingDataGridViewProvider
    {
        /// <summary>
        /// Inner gap between the cell border and the text on every side. MeasureHeight adds it
        /// twice to each height, and DrawRow shrinks the text rectangle by it.
        /// </summary>
        const float CellPadding = 3;

        readonly PrintDocument _printDocument;
        readonly DataGridView _grid;
        readonly bool _printLevelByLevel;
        readonly bool _mustCenterPartition;
        readonly bool _mustFitColumnsToPage;
        readonly PrintBlock _titlePrintBlock;
        readonly PrintBlock _subTitlePrintBlock;
        readonly PrintBlock _headerPrintBlock;
        readonly PrintBlock _footerPrintBlock;
        readonly int _rowsPerPage;
        readonly int _columnsPerPage;

        /// <summary>
        /// The layout fields below are filled by MakePages and read by DrawPage. They are valid
        /// only from the first PrintPage of a run until the next BeginPrint.
        /// </summary>
        List<DataGridViewRow> _rows;
        List<Page> _pages;
        float[] _rowHeights;
        float _columnHeaderHeight;
        Font _cellFont;
        Font _headerFont;
        /// <summary>
        /// Zero-based index of the next page to print. _lastPageIndex is the inclusive index of the
        /// last page.
        /// </summary>
        int _pageIndex;
        int _lastPageIndex;

        /// <summary>
        /// A group of adjacent visible columns that are printed side by side. Widths holds the
        /// printed width of each column, possibly scaled, and Width holds their sum.
        /// </summary>
        class Partition
        {
            public readonly List<DataGridViewColumn> Columns = new List<DataGridViewColumn>();
            public readonly List<float> Widths = new List<float>();
            public float Width;
        }

        /// <summary>
        /// One printed page: a partition plus a contiguous run of indexes into _rows. RowCount is 0
        /// only when there are no rows to print.
        /// </summary>
        class Page
        {
            public Partition Partition;
            public int FirstRow;
            public int RowCount;
        }

        /// <summary>
        /// The constructor is private, so Create is the only way to get an instance, and the event
        /// handlers are always attached.
        /// </summary>
        PrintingDataGridViewProvider(PrintDocument printDocument, DataGridView dataGridView,
                                     bool printLevelByLevel, bool mustCenterPartition, bool mustFitColumnsToPage,
                                     PrintBlock titlePrintBlock, PrintBlock subTitlePrintBlock,
                                     PrintBlock headerPrintBlock, PrintBlock footerPrintBlock,
                                     int rowsPerPage, int columnsPerPage)
        {
            _printDocument = printDocument;
            _grid = dataGridView;
            _printLevelByLevel = printLevelByLevel;
            _mustCenterPartition = mustCenterPartition;
            _mustFitColumnsToPage = mustFitColumnsToPage;
            _titlePrintBlock = titlePrintBlock;
            _subTitlePrintBlock = subTitlePrintBlock;
            _headerPrintBlock = headerPrintBlock;
            _footerPrintBlock = footerPrintBlock;
            _rowsPerPage = rowsPerPage;
            _columnsPerPage = columnsPerPage;
        }

        /// <summary>
        /// Подписывает печать таблицы на события printDocument.
        /// printLevelByLevel: сначала все строки первой части столбцов, затем следующей; иначе
        /// части одной полосы строк идут подряд. mustCenterPartition: часть уже страницы
        /// печатается по центру. mustFitColumnsToPage: ширина столбцов каждой части подгоняется к
        /// ширине страницы, и части делятся только по columnsPerPage.
        /// titlePrintBlock и subTitlePrintBlock печатаются на первой странице, headerPrintBlock - на
        /// остальных, footerPrintBlock - внизу каждой; любой из них может быть null.
        /// rowsPerPage и columnsPerPage: наибольшее число строк на странице и столбцов в части,
        /// 0 - сколько поместится.
        /// </summary>
        public static PrintingDataGridViewProvider Create(PrintDocument printDocument, DataGridView dataGridView,
                                                          bool printLevelByLevel, bool mustCenterPartition, bool mustFitColumnsToPage,
                                                          PrintBlock titlePrintBlock, PrintBlock subTitlePrintBlock,
                                                          PrintBlock headerPrintBlock, PrintBlock footerPrintBlock,
                                                          int rowsPerPage, int columnsPerPage)
        {
            PrintingDataGridViewProvider provider = new PrintingDataGridViewProvider(printDocument, dataGridView,
                printLevelByLevel, mustCenterPartition, mustFitColumnsToPage,
                titlePrintBlock, subTitlePrintBlock, headerPrintBlock, footerPrintBlock, rowsPerPage, columnsPerPage);
            // The handlers stay attached to the document. Every print or preview run of this
            // document therefore goes through this provider.
            printDocument.BeginPrint += provider.printDocument_BeginPrint;
            printDocument.PrintPage += provider.printDocument_PrintPage;
            return provider;
        }

        void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Разбивка на страницы считается заново при каждой печати (предпросмотр, печать)
            _pages = null;
        }

        void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The layout is built here instead of in BeginPrint because only PrintPageEventArgs
            // carries Graphics and MarginBounds.
            if (_pages == null)
            {
                MakePages(e.Graphics, e.MarginBounds);
                _pageIndex = 0;
                _lastPageIndex = _pages.Count - 1;
                PrinterSettings settings = _printDocument.PrinterSettings;
                if (settings.PrintRange == PrintRange.SomePages)
                {
                    // The printer range is 1-based and inclusive; here it is made 0-based and
                    // clamped. Example: with 20 pages, FromPage 3 and ToPage 50 give indexes 2 to
                    // 19, and FromPage 0 starts at index 0.
                    _pageIndex = Math.Max(settings.FromPage, 1) - 1;
                    _lastPageIndex = Math.Min(settings.ToPage, _pages.Count) - 1;
                }
            }

            // When the range lies entirely beyond the layout, nothing is drawn. That single call
            // then produces a blank sheet, and HasMorePages becomes false.
            if (_pageIndex <= _lastPageIndex)
                DrawPage(e.Graphics, e.MarginBounds, _pageIndex);
            _pageIndex++;
            // Setting HasMorePages to true makes the PrintDocument raise PrintPage again for the
            // next index.
            e.HasMorePages = _pageIndex <= _lastPageIndex;
        }

        void MakePages(Graphics g, Rectangle bounds)
        {
            // Falls back to the grid font when the default cell style has no font. Column headers
            // use a bold copy of the cell font.
            _cellFont = _grid.DefaultCellStyle.Font ?? _grid.Font;
            _headerFont = new Font(_cellFont, FontStyle.Bold);

            _rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                // The new-row placeholder and hidden rows are skipped; the others keep the order
                // of the Rows collection.
                if (row.Visible && !row.IsNewRow)
                    _rows.Add(row);
            }

            List<Partition> partitions = MakePartitions(bounds.Width);

            // Высота строки общая для всех частей, чтобы части одной строки совпадали
            _columnHeaderHeight = 0;
            _rowHeights = new float[_rows.Count];
            foreach (Partition partition in partitions)
            {
                for (int c = 0; c < partition.Columns.Count; c++)
                {
                    float width = partition.Widths[c];
                    // The header row height is the largest over all columns of all partitions, so
                    // every page has a header row of the same height. Every cell is measured once
                    // per print run.
                    _columnHeaderHeight = Math.Max(_columnHeaderHeight, MeasureHeight(g, partition.Columns[c].HeaderText, _headerFont, width));
                    for (int r = 0; r < _rows.Count; r++)
                        _rowHeights[r] = Math.Max(_rowHeights[r], MeasureHeight(g, GetCellText(_rows[r], partition.Columns[c]), _cellFont, width));
                }
            }

            float footerHeight = BlockHeight(_footerPrintBlock, g, bounds.Width);
            // Height left for data rows on the first page and on the other pages. Example: margin
            // height 1000, footer 20, header row 30, title 60 and no subtitle give 890; with a
            // 20-unit header block the other pages get 930.
            float firstAvailable = bounds.Height - footerHeight - _columnHeaderHeight
                                   - BlockHeight(_titlePrintBlock, g, bounds.Width) - BlockHeight(_subTitlePrintBlock, g, bounds.Width);
            float otherAvailable = bounds.Height - footerHeight - _columnHeaderHeight - BlockHeight(_headerPrintBlock, g, bounds.Width);

            _pages = new List<Page>();
            if (_printLevelByLevel)
            {
                // Pages go partition by partition. Only the first band of partition 0 lands on
                // page 1, so only that band uses firstAvailable. The later partitions are cut with
                // otherAvailable alone, so their bands can split rows at different places than
                // partition 0 does.
                for (int p = 0; p < partitions.Count; p++)
                {
                    foreach (int[] band in MakeBands(p == 0 ? firstAvailable : otherAvailable, otherAvailable))
                        _pages.Add(new Page { Partition = partitions[p], FirstRow = band[0], RowCount = band[1] });
                }
            }
            else
            {
                // Первая полоса строк печатается и на первой странице, и на страницах продолжения
                float bandAvailable = partitions.Count > 1 ? Math.Min(firstAvailable, otherAvailable) : firstAvailable;
                // Pages go band by band across all partitions. Example: 3 partitions and 2 bands
                // give pages (band 1, p0), (band 1, p1), (band 1, p2), (band 2, p0), and so on.
                foreach (int[] band in MakeBands(bandAvailable, otherAvailable))
                {
                    foreach (Partition partition in partitions)
                        _pages.Add(new Page { Partition = partition, FirstRow = band[0], RowCount = band[1] });
                }
            }
        }

        List<Partition> MakePartitions(float pageWidth)
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                if (column.Visible)
                    columns.Add(column);
            }
            // Sorting by DisplayIndex prints columns in their on-screen order instead of
            // collection order. DisplayIndex values are unique within a grid, so the order is
            // fixed.
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));

            List<Partition> partitions = new List<Partition>();
            Partition partition = new Partition();
            foreach (DataGridViewColumn column in columns)
            {
                // A new partition starts when the column limit is reached or, unless columns are
                // fitted to the page, when the next column would overflow the page width. Example:
                // page width 700 and columns 300, 300, 200 give [300, 300] and [200]. The Count >
                // 0 check gives a column wider than the page a partition of its own instead of an
                // empty one before it.
                bool isFull = (_columnsPerPage > 0 && partition.Columns.Count == _columnsPerPage)
                              || (!_mustFitColumnsToPage && partition.Columns.Count > 0 && partition.Width + column.Width > pageWidth);
                if (isFull)
                {
                    partitions.Add(partition);
                    partition = new Partition();
                }
                partition.Columns.Add(column);
                partition.Widths.Add(column.Width);
                partition.Width += column.Width;
            }
            // The last partition is always added. With no visible columns it is empty, with Width
            // 0.
            partitions.Add(partition);

            if (_mustFitColumnsToPage)
            {
                foreach (Partition item in partitions)
                {
                    // Scales widths up or down to exactly fill the page. Example: columns 200 and
                    // 300 on a width of 750 give a scale of 1.5 and widths 300 and 450. An empty
                    // partition divides by zero in float arithmetic, but it has no widths to
                    // scale.
                    float scale = pageWidth / item.Width;
                    for (int c = 0; c < item.Widths.Count; c++)
                        item.Widths[c] *= scale;
                    item.Width = pageWidth;
                }
            }
            return partitions;
        }

        /// <summary>
        /// Делит строки на полосы {первая строка, число строк} по высоте страницы. На странице
        /// всегда есть хотя бы одна строка, а при пустой таблице одна пустая полоса.
        /// </summary>
        List<int[]> MakeBands(float firstAvailable, float otherAvailable)
        {
            List<int[]> bands = new List<int[]>();
            int start = 0;
            float available = firstAvailable;
            do
            {
                int count = 0;
                float used = 0;
                // The first row of a band is always taken, even when it is taller than the
                // available space, so every pass moves forward and the loop ends. Example: 100
                // available and row heights 40, 40, 40 give the band {0, 2}, and the next band
                // starts at row 2.
                while (start + count < _rows.Count
                       && (count == 0 || used + _rowHeights[start + count] <= available)
                       && (_rowsPerPage <= 0 || count < _rowsPerPage))
                {
                    used += _rowHeights[start + count];
                    count++;
                }
                bands.Add(new int[] { start, count });
                start += count;
                // Every band after the first gets the continuation-page height.
                available = otherAvailable;
            } while (start < _rows.Count);
            return bands;
        }

        void DrawPage(Graphics g, Rectangle bounds, int pageIndex)
        {
            Page page = _pages[pageIndex];
            int pageNumber = pageIndex + 1;

            float y = bounds.Top;
            // Title blocks go only on the first page of the layout. When the printed range starts
            // later, they do not appear.
            if (pageNumber == 1)
            {
                y = DrawBlock(_titlePrintBlock, g, bounds, y, pageNumber);
                y = DrawBlock(_subTitlePrintBlock, g, bounds, y, pageNumber);
            }
            else
            {
                y = DrawBlock(_headerPrintBlock, g, bounds, y, pageNumber);
            }

            float x = bounds.Left;
            // A partition is shifted only when it is narrower than the page. Fitted partitions
            // fill the page and are never shifted.
            if (_mustCenterPartition && page.Partition.Width < bounds.Width)
                x += (bounds.Width - page.Partition.Width) / 2;

            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                string[] headers = new string[page.Partition.Columns.Count];
                for (int c = 0; c < headers.Length; c++)
                    headers[c] = page.Partition.Columns[c].HeaderText;
                // The header row has a Gainsboro fill and text centred both ways. Data rows keep
                // vertical centring but switch to left alignment.
                DrawRow(g, page.Partition, x, y, _columnHeaderHeight, headers, _headerFont, format, Brushes.Gainsboro);
                y += _columnHeaderHeight;

                format.Alignment = StringAlignment.Near;
                for (int r = page.FirstRow; r < page.FirstRow + page.RowCount; r++)
                {
                    string[] texts = new string[page.Partition.Columns.Count];
                    for (int c = 0; c < texts.Length; c++)
                        texts[c] = GetCellText(_rows[r], page.Partition.Columns[c]);
                    // A null background leaves the cell unfilled, with only its border drawn.
                    DrawRow(g, page.Partition, x, y, _rowHeights[r], texts, _cellFont, format, null);
                    y += _rowHeights[r];
                }
            }

            if (_footerPrintBlock != null)
            {
                // The footer is anchored at the bottom of the margin bounds, wherever the table
                // ends. Its height was already subtracted from the row space in MakePages.
                float height = _footerPrintBlock.GetHeight(g, bounds.Width);
                // The page count is the size of the full layout, even when only a range is
                // printed.
                _footerPrintBlock.Draw(g, new RectangleF(bounds.Left, bounds.Bottom - height, bounds.Width, height), pageNumber, _pages.Count);
            }
        }

        static void DrawRow(Graphics g, Partition partition, float x, float y, float height, string[] texts,
                            Font font, StringFormat format, Brush background)
        {
            for (int c = 0; c < texts.Length; c++)
            {
                // Cells are placed left to right by their printed widths. The border uses the full
                // rectangle, and the text uses the rectangle shrunk by the padding.
                RectangleF cell = new RectangleF(x, y, partition.Widths[c], height);
                if (background != null)
                    g.FillRectangle(background, cell);
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(texts[c], font, Brushes.Black, RectangleF.Inflate(cell, -CellPadding, -CellPadding), format);
                x += partition.Widths[c];
            }
        }

        float DrawBlock(PrintBlock block, Graphics g, Rectangle bounds, float y, int pageNumber)
        {
            if (block == null)
                return y;
            // A block's height is measured again here. It returns the y just below the block, and
            // a null block takes no space.
            float height = block.GetHeight(g, bounds.Width);
            block.Draw(g, new RectangleF(bounds.Left, y, bounds.Width, height), pageNumber, _pages.Count);
            return y + height;
        }

        static float BlockHeight(PrintBlock block, Graphics g, float width)
        {
            return block == null ? 0 : block.GetHeight(g, width);
        }

        static float MeasureHeight(Graphics g, string text, Font font, float width)
        {
            // The text width excludes the padding on both sides and is at least 1, so even a very
            // narrow column gives MeasureString a positive width.
            int textWidth = Math.Max((int)(width - 2 * CellPadding), 1);
            // Rounded up to whole units. Example: column width 50 gives text width 44; a measured
            // height of 13.2 becomes 14, plus 6 padding gives 20.
            return (float)Math.Ceiling(g.MeasureString(text, font, textWidth).Height) + 2 * CellPadding;
        }

        static string GetCellText(DataGridViewRow row, DataGridViewColumn column)
        {
            // Uses the value as formatted for display in the grid; a null FormattedValue becomes
            // an empty string through Convert.ToString.
            return Convert.ToString(row.Cells[column.Index].FormattedValue);
        }
    }
}
