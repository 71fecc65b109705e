/*
 * Splits a DataTable into printable pages in two directions: row blocks of _rowsPerPage rows, and
 * column pages when the columns are too wide for one page. Setting PageSize sizes each column and
 * computes the rows per page. GetPage then builds a PageElement for the chosen row block and
 * column page, and PageCount multiplies the two counts. Text supplies the shared measuring
 * helpers, which size columns by a string of "W"s as long as the longest value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Fontz = PriraVik.DataHelper.Printing.Fontz;
using ExportColumn = PriraVik.DataHelper.ExportSource.ExportColumn;

namespace PriraVik.DataHelper.Printing
{
    public class TabularPaginator : DocumentPaginator
    {
        private Size _PageSize;

        /// <summary>
        /// Holds the column pages that CalculateRowInformation fills; GetPage reads them through
        /// Count and GetPage(index).
        /// </summary>
        private ColumnPages pages { get; set; }

        private Fontz _rowFont { get; set; }
        private Fontz _headerFont { get; set; }

        private Fontz _titleFont { get; set; }
        private string _Title { get; set; }

        private int _PageMargin = 75;

        private int _columnMargin;

        /// <summary>
        /// Holds the height of a "W" in the row font plus the extra row spacing, rounded up when
        /// rows per page are computed.
        /// </summary>
        private double rowHeight;
        private double headerHeight;
        private int _rowsPerPage;

        private DataTable _dataToPrint;

        /// <summary>
        /// First row of the current row block; GetPage moves it forward.
        /// </summary>
        private int _currentRow;

        private bool _LineNumbers;

        private DateTime _CreateTime;

        private int _AdditionalRowHeight;

        private List<ExportColumn> _Columns;

        /// <summary>
        /// Assigns every field before it sets PageSize last, because the PageSize setter runs
        /// CalculateRowInformation, which reads the columns, table and fonts. A null spacing counts
        /// as 0.
        /// </summary>
        public TabularPaginator(
            Size pageSize,
            DataTable dt,
            string title,
            Fontz titleFont,
            Fontz rowFont,
            Fontz headerFont,
            bool lineNumbers,
            List<ExportColumn> columns,
            int? spacingBetweenRows,
            int? spacingBetweenColumns,
            int pageMargin)
        {
            _Title = title;
            _titleFont = titleFont;
            _rowFont = rowFont;
            _headerFont = headerFont;
            _LineNumbers = lineNumbers;
            if (spacingBetweenRows.HasValue)
            {
                _AdditionalRowHeight = spacingBetweenRows.Value;
            }
            else
            {
                _AdditionalRowHeight = 0;
            }

            rowHeight = Text.FormatText("W", _rowFont).Height;
            headerHeight = Text.FormatText("W", _headerFont).Height;
            pages = new ColumnPages();
            // One timestamp is shared by the footers of all pages.
            _CreateTime = DateTime.Now;
            _Columns = columns;
            // The extra row spacing is added into rowHeight here so rows per page allow for it;
            // PageElement adds it separately when it draws.
            rowHeight += _AdditionalRowHeight;
            if (spacingBetweenColumns.HasValue)
            {
                _columnMargin = spacingBetweenColumns.Value;
            }
            else
            {
                _columnMargin = 0;
            }
            _PageMargin = pageMargin;

            _dataToPrint = dt;
            _currentRow = 0;
            this.PageSize = pageSize;
        }

        /// <summary>
        /// Rebuilds the column pages and the rows per page from scratch, so it runs again each time
        /// PageSize is set.
        /// </summary>
        private void CalculateRowInformation()
        {
            pages = new ColumnPages();
            // Usable width is the page width less both margins: a width of 1056 with a margin of
            // 50 leaves 956.
            pages.Width = this.PageSize.Width - (_PageMargin * 2);  // margins on both sides
            pages.ColumnMargin = this._columnMargin;
            pages.LineNumbers = this._LineNumbers;
            if (_Columns != null)
            {
                foreach (var i in _Columns)
                {
                    ColumnToPrintSized o = new ColumnToPrintSized();
                    o.ColumnName = i.Mapping.OutputColumnName;
                    o.Header = i.Mapping.OutputColumnName;
                    if (i.Barcode != null)
                    {
                        o.Barcode = i.Barcode;
                    }
                    // A fixed width becomes the header font width of that many "W"s, except in
                    // barcode columns, which take the number directly as the width.
                    if (i.FixedWidth.HasValue)
                    {
                        var formatted = Text.FormatText(SomeLengthString(i.FixedWidth.Value), _headerFont);
                        o.TrimText = true;
                        o.Width = formatted.Width;
                        if (i.BarcodeEnabled) // barcodes do not send a LENGTH.
                        {
                            o.Width = i.FixedWidth.Value; // can be wider than the header's length
                        }
                    }
                    else
                    {
                        // Otherwise the width is the larger of the widest possible data value in
                        // the row font and the header text in the header font.
                        var size = Text.ColumnLength(i.Mapping.OutputColumnName, _dataToPrint, _rowFont);
                        var sizeHeader = Text.FormatText(i.Mapping.OutputColumnName, _headerFont).Width;
                        if (i.BarcodeEnabled)
                        {
                            try
                            {
                                // The barcode is sized by encoding a string of "W"s as long as the
                                // longest value; the column is widened to the image width plus 5
                                // when that is wider, and sizing errors are ignored.
                                var barcodeValue = Text.GetText(i.Mapping.OutputColumnName, _dataToPrint);

                                var barcodePixelWidth = i.Barcode.GetImage(barcodeValue, new Colour(), new Colour()).Width;
                                if (barcodePixelWidth > size)
                                {
                                    size = barcodePixelWidth + 5;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (sizeHeader > size)
                        {
                            o.Width = sizeHeader;
                        }
                        else
                        {
                            o.Width = size;
                        }
                    }

                    pages.AddItem(o);
                }
            }

            double validTitleHeight = 00;
            if (_Title != null && _Title.Trim() != "")
            {
                // The title takes its own height plus one row height of spacing.
                validTitleHeight = Text.FormatText(_Title, _titleFont).Height + rowHeight; // add an extra row for spacing
            }
            // Example: height 816, margin 50, header 16, no title and a row height of 13.6 rounded
            // up to 14 give 816 - 50 - 16 - 5 - 50 = 695. Then 695 / 14 = 49.64, which
            // Convert.ToInt16 rounds to 50, and taking off 2 leaves 48 rows.
            double validPrintingHeight = this.PageSize.Height;
            rowHeight = Math.Ceiling(rowHeight);
            validPrintingHeight -= _PageMargin;  //top margin
            validPrintingHeight -= headerHeight; // header height

            validPrintingHeight -= 5; // estimate for the line under the header

            validPrintingHeight -= _PageMargin;  //bottom margin

            validPrintingHeight -= validTitleHeight;

            if (rowHeight > 0)
            {
                _rowsPerPage = Convert.ToInt16(validPrintingHeight / rowHeight);
            }
            else
            {
                // A row height of 0 or less falls back to 20 rows.
                _rowsPerPage = 20;
            }
            // At least one row goes on each page, so PageCount never divides by 0.
            if (_rowsPerPage > 0)
            {
                _rowsPerPage -= 2; // give it a couple rows of margin - don't push it as much as it can----but leave some room
            }
            if (_rowsPerPage < 1)
            {
                _rowsPerPage = 1;
            }
        }

        /// <summary>
        /// Returns i "W" characters; 0 or less gives an empty string.
        /// </summary>
        private static string SomeLengthString(int i)
        {
            string asdf = "";
            for (int z = 0; z < i; z++)
            {
                asdf += "W";
            }
            return asdf;
        }

        /// <summary>
        /// Number of column pages each row block spans.
        /// </summary>
        public int NumberOfPagesPerRow
        {
            get
            {
                return pages.Count;
            }
        }

        /// <summary>
        /// Pages run row block by row block, with each block's column pages in order. Example: with
        /// 3 column pages, page 4 is block 1, column page 1, labelled "2-2". _currentRow moves
        /// forward by _rowsPerPage at the first column page of each new block, so pages must be
        /// requested once each, in ascending order from 0.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            try
            {
                int currentBlock = pageNumber / pages.Count;
                int currentMoveColumn = pageNumber % pages.Count;

                if (currentMoveColumn == 0 && pageNumber > 0)
                {
                    _currentRow += this._rowsPerPage;
                }
                var pagenum = (currentBlock + 1) + "-" + (currentMoveColumn + 1);

                // The last block gets only the rows that are left.
                var RowsToShow = Math.Min(_rowsPerPage, _dataToPrint.Rows.Count - _currentRow);

                var page = new PageElement(_currentRow, RowsToShow, _rowFont, _headerFont, pages.GetPage(currentMoveColumn), ref _dataToPrint, _CreateTime, _columnMargin, _PageMargin, pagenum, _LineNumbers, _titleFont, _Title, _AdditionalRowHeight)
                {
                    Width = PageSize.Width,
                    Height = PageSize.Height
                };
                // Measure and Arrange give the control its full page layout before it is wrapped
                // in a DocumentPage.
                page.Measure(PageSize);
                page.Arrange(new Rect(new Point(0, 0), PageSize));
                return new DocumentPage(page);
            }
            catch (Exception x)
            {
                x.Message.ToString();
            }
            // Any failure returns null instead of a page.
            return null;
        }

        /// <summary>
        /// The count is known as soon as PageSize is set, so it is always reported as valid.
        /// </summary>
        public override bool IsPageCountValid
        {
            get { return true; }
        }

        /// <summary>
        /// The number of row blocks is rounded up and multiplied by the column pages: 100 rows at
        /// 48 per page make 3 blocks, which with 2 column pages gives 6 pages. An empty table gives
        /// 0.
        /// </summary>
        public override int PageCount
        {
            get
            {
                int numberOfRowPages = _dataToPrint.Rows.Count / _rowsPerPage;
                if (_dataToPrint.Rows.Count % _rowsPerPage > 0)
                {
                    numberOfRowPages++;
                }

                return numberOfRowPages * this.NumberOfPagesPerRow;
            }
        }

        /// <summary>
        /// Setting the size recomputes the column widths and the rows per page.
        /// </summary>
        public override Size PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                _PageSize = value;
                CalculateRowInformation();
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Holds the shared helpers that build and measure text for the paginator and PageElement.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// Trims the text, then formats it left to right in the current culture with the font's
        /// typeface, size, brush and decorations.
        /// </summary>
        public static FormattedText FormatText(string sText, Printing.Fontz f)
        {
            SolidColorBrush brush = new SolidColorBrush(f.Color);

            sText = sText.Trim();
            var returnV = new FormattedText(
                        sText,
                        System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        f.typeface,
                        f.size,
                        f.Brush);
            returnV.SetTextDecorations(f.Decorations.FormattedDecorations);
            return returnV;
        }

        /// <summary>
        /// Magic constant string length of 5, a width might get returned smaller than 5
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <param name="dt"></param>
        /// <returns>Returns a string of W's as long as the longest value in the column</returns>
        public static string GetText(string ColumnName, System.Data.DataTable dt)
        {
            if (dt.Columns.Contains(ColumnName))
            {
                int x = 5; //magic number
                foreach (DataRow dr in dt.Rows)
                {
                    string dave = "";
                    var ddd = dr[ColumnName];
                    // Dates are measured in the same format PageElement prints, so the measured
                    // width matches the printed text.
                    if (ddd is DateTime)
                    {
                        DateTime bb = (DateTime)ddd;
                        if (bb.Hour == 0 && bb.Minute == 0)
                        {
                            dave = bb.ToString("MM.dd.yyyy");
                        }
                        else
                        {
                            dave = bb.ToString("MM.dd.yyyy HH:mm");
                        }
                    }
                    else
                    {
                        dave = ddd.ToString().Trim();
                    }
                    if (dave.Length > x)
                    {
                        x = dave.Length;
                    }
                }

                string Wwww = "";
                for (int z = 0; z < x; z++)
                {
                    Wwww += "W";
                }
                return Wwww;
            }
            // A missing column is measured as 7 "W"s.
            return "WWWWWWW";

        }

        /// <summary>
        /// Works like GetText but returns the row font width of the "W" string. Example: a longest
        /// value of "12345678" gives the width of 8 "W"s, values all shorter than 5 give the width
        /// of 5, and a missing column gives the width of 6.
        /// </summary>
        public static double ColumnLength(string ColumnName, System.Data.DataTable dt, Printing.Fontz f)
        {
            if (dt.Columns.Contains(ColumnName))
            {
                int x = 5; //magic number
                foreach (DataRow dr in dt.Rows)
                {
                    string dave = "";
                    var ddd = dr[ColumnName];
                    if (ddd is DateTime)
                    {
                        DateTime bb = (DateTime)ddd;
                        if (bb.Hour == 0 && bb.Minute == 0)
                        {
                            dave = bb.ToString("MM.dd.yyyy");
                        }
                        else
                        {
                            dave = bb.ToString("MM.dd.yyyy HH:mm");
                        }
                    }
                    else
                    {
                        dave = ddd.ToString().Trim();
                    }
                    if (dave.Length > x)
                    {
                        x = dave.Length;
                    }
                }

                string Wwww = "";
                for (int z = 0; z < x; z++)
                {
                    Wwww += "W";
                }
                return FormatText(Wwww, f).Width;
            }
            return FormatText("WWWWWW", f).Width;
        }
    }
}
