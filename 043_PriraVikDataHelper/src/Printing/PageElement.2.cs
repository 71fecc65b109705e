/*
 * Draws one printed page of a table as a WPF control. The page holds an optional centered title,
 * an optional "Row" header, the column headers and a rule, then table rows _CurrentRow to
 * _CurrentRow + _Rows - 1, and a centered footer with the page label and creation time. The
 * paginator builds one instance per page and passes it the subset of columns for that page; all
 * drawing happens in OnRender. Cells are found by column name, formatted by value type and trimmed
 * to the column width. Barcode columns are drawn from images saved to temp files, which the
 * finalizer deletes.
 */
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.Translation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PriraVik.DataHelper.Printing
{
    /// <summary>
    /// This is one page for the printer out
    /// </summary>
    public class PageElement : UserControl
    {
        private Fontz _rowFont { get; set; }
        private Fontz _headerFont { get; set; }
        /// <summary>
        /// Holds the row font's size and family in white, built by CreateHiddenFont; it is used
        /// only for the dot markers drawn outside the page area.
        /// </summary>
        private Fontz _hiddenFont { get; set; }
        private bool _LineNumbers { get; set; }
        private Fontz _titleFont { get; set; }
        private string _title { get; set; }

        /// <summary>
        /// Sets the left and top offset for drawing; doubled, it is taken off the width of the
        /// header rule. The constructor's pageMargin replaces it.
        /// </summary>
        private int PageMargin = 75;
        /// <summary>
        /// Holds the paths of barcode temp files created while rendering; each barcode cell adds
        /// two paths on every OnRender.
        /// </summary>
        public List<string> filesToDelete;
        /// <summary>
        /// Deletes every recorded temp file that still exists, one at a time; a file that cannot be
        /// deleted is skipped, so the rest are still tried.
        /// </summary>
        ~PageElement()
        {
            if (filesToDelete != null)
            {
                foreach (var i in filesToDelete)
                {
                    try
                    {
                        if (File.Exists(i))
                        {
                            File.Delete(i);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Only stores settings for OnRender. currentRow is the zero-based index of the first table
        /// row and rows is how many to draw, so currentRow + rows must not exceed the table's row
        /// count. Header and row heights are the height of a single "W" in each font, and the row
        /// height is then raised to fit any barcode.
        /// </summary>
        public PageElement(
            int currentRow,
            int rows,
            Fontz rowFont,
            Fontz headerFont,
            PageColumns pageLayout,
            ref System.Data.DataTable data,
            DateTime CreateTime,
            int rowMargins = 5,
            int pageMargin = 75,
            string pageNumber = "~  ~",
            bool LineNumbers = false,
            Fontz titleFont = null,
            string Title = "",
            int AdditionalRowHeight = 0

            )
        {
            try
            {
                filesToDelete = new List<string>();

                _createTime = CreateTime;
                // Without a title font, the title is drawn in the row font.
                if (titleFont == null)
                {
                    _titleFont = rowFont;
                }
                else
                {
                    _titleFont = titleFont;
                }
                _title = Title;

                _LineNumbers = LineNumbers;
                PageMargin = pageMargin;
                _rowFont = rowFont;
                _headerFont = headerFont;
                _AdditionalRowHeight = AdditionalRowHeight;
                CreateHiddenFont(rowFont);
                _PageNumber = pageNumber;
                _layout = pageLayout;
                _dataTable = data;
                _CurrentRow = currentRow;
                _Rows = rows;

                _headerHeight = Text.FormatText("W", headerFont).Height;
                _rowHeight = Text.FormatText("W", rowFont).Height;
                SetBarcodeRowHeight(); // see if we have to increase Row Height for the Barcode height

                _RowMargins = rowMargins;
            }
            catch (Exception x)
            {
                x.Message.ToString();
            }
        }

        /// <summary>
        /// Barcodes need to render differintly, so if a barcode is taller than the row height, then
        /// we need to make the row height the same as the barcode
        /// </summary>
        private void SetBarcodeRowHeight()
        {
            try
            {
                foreach (var i in _layout.ColumnsOnPage)
                {
                    if (i.BarcodeEnabled)
                    {
                        // Caption height is the height of a "W" in the barcode font and counts
                        // only when the caption is shown. Example: row height 16 and barcode
                        // height 40 with a caption 12 high give a row height of 52.
                        double CaptionHeight = 0;
                        if (i.Barcode.captionTextShown)
                        {
                            CaptionHeight = Text.FormatText("W", i.Barcode.Font).Height;
                        }
                        if (_rowHeight < (i.Barcode.height + CaptionHeight))
                        {
                            _rowHeight = i.Barcode.height + CaptionHeight;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies only size and family from z; weight, decorations and other settings stay at the
        /// Fontz defaults, and the color is white.
        /// </summary>
        private void CreateHiddenFont(Fontz z)
        {
            _hiddenFont = new Fontz();
            _hiddenFont.Color = Colors.White;
            _hiddenFont.size = z.size;
            _hiddenFont.familyName = z.familyName;
        }

        /// <summary>
        /// Draws everything from top to bottom with one moving point, teststart. X goes back to the
        /// left margin for each band and moves right by column width plus _RowMargins; Y moves down
        /// by the height of each band.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            try
            {
                var _rows = this._Rows;
                var _CurrentRow = this._CurrentRow;

                int Horizcolumn_x = PageMargin; // left margin
                int Horizcolumn_y = PageMargin; // top margin
                Point teststart = new Point(Horizcolumn_x, Horizcolumn_y);

                // The title is centered on the control's Width: Width 1000 with a title 200 wide
                // puts it at X 400. One blank row height of space follows it.
                if (_title != null && _title.Trim() != "")
                {
                    try
                    {
                        var TITLE = Text.FormatText(_title, _titleFont);
                        double center = this.Width / 2;
                        center = center - TITLE.Width / 2;
                        teststart.X = center;
                        dc.DrawText(TITLE, teststart);
                        teststart.Y = teststart.Y + TITLE.Height;
                        teststart.Y = teststart.Y + _rowHeight;
                    }
                    catch (Exception)
                    {
                    }
                }
                // The header band starts back at the left margin whether or not a title was drawn.
                teststart.X = Horizcolumn_x;
                double LineNumberWidth = 0;
                // With line numbers on, the width of the "Row" header in the header font becomes
                // the width of the number column for every row below.
                if (_LineNumbers == true)
                {
                    var rowText = Text.FormatText("Row", _headerFont);
                    dc.DrawText(rowText, teststart);
                    LineNumberWidth = rowText.Width;
                    teststart.X = teststart.X + LineNumberWidth + _RowMargins;
                }
                foreach (var i in _layout.ColumnsOnPage)
                {
                    var formatted = Text.FormatText(i.Header, _headerFont);
                    // A width of 0 leaves the header unconstrained, and the next column then
                    // starts only _RowMargins to the right.
                    if (i.Width > 0)
                    {
                        formatted.MaxTextWidth = i.Width;
                        formatted.Trimming = TextTrimming.CharacterEllipsis;
                    }
                    dc.DrawText(formatted, teststart);
                    teststart.X = teststart.X + i.Width + _RowMargins;
                }


                teststart.X = Horizcolumn_x;
                teststart.Y = teststart.Y + _headerHeight;
                // A black rule 2 units tall spans the page between both margins, with 4 units of
                // space below it before the first row.
                var doubletest = this.Width - PageMargin * 2;
                dc.DrawRectangle(Brushes.Black, null, new Rect(teststart, new Size(doubletest, 2)));
                teststart.Y = teststart.Y + 4;


                // s is one past the last row index drawn.
                int s = _CurrentRow + _rows;
                int z = 0;
                for (z = _CurrentRow; z < s; z++)
                {
                    if (_LineNumbers == true)
                    {
                        // The number shown is the zero-based table row index z, cut to the width
                        // of the "Row" header.
                        var lineNumber = Text.FormatText((z).ToString(), _rowFont);
                        lineNumber.MaxTextWidth = LineNumberWidth;
                        dc.DrawText(lineNumber, teststart);
                        teststart.X = teststart.X + LineNumberWidth + _RowMargins;
                    }
                    foreach (var i in _layout.ColumnsOnPage)
                    {
                        #region find the data column

                        string display = "";
                        string columnName = i.ColumnName;
                        bool ExistingColumn = false;
                        // The column lookup tries the exact name first. A name starting with "->"
                        // is then tried without that prefix, and then with any remaining "->"
                        // turned into ".". Example: "->Order->Id" is tried as "Order->Id" and then
                        // as "Order.Id". A name that never matches prints "error".
                        if (_dataTable.Columns.Contains(columnName))
                        {
                            ExistingColumn = true;
                        }
                        else if (columnName.StartsWith("->"))
                        {
                            columnName = columnName.Substring(2).Trim();
                            if (_dataTable.Columns.Contains(columnName))
                            {
                                ExistingColumn = true;
                            }
                            else
                            {
                                columnName = columnName.Replace("->", ".").Trim();
                                if (_dataTable.Columns.Contains(columnName))
                                {
                                    ExistingColumn = true;
                                }
                            }
                        }

                        if (ExistingColumn)
                        {
                            // Reads the cell by row index z, so z must be a valid row index in the
                            // table.
                            var aa = _dataTable.Rows[z][columnName];
                            if (aa is DateTime)
                            {
                                DateTime bb = (DateTime)aa;
                                // A value at exactly midnight prints as a date only. Note that
                                // "HH" is the 24 hour clock.
                                if (bb.Hour == 0 && bb.Minute == 0)
                                {
                                    display = bb.ToString("MM.dd.yyyy");
                                }
                                else
                                {
                                    display = bb.ToString("MM.dd.yyyy HH:mm");
                                }
                            }
                            else if (aa is bool)
                            {
                                if ((bool)aa == true)
                                {
                                    display = "Yes";
                                }
                                else
                                {
                                    display = "No";
                                }
                            }
                            else
                            {
                                // Other values, numbers included, use their default ToString;
                                // DBNull gives empty text.
                                display = aa.ToString();
                            }
                        }
                        else
                        {
                            display = "error";
                        }
                        #endregion find the data column


                        // Barcode cells encode the display text through the column's Barcode, with
                        // the row font color as the first Colour and Colour(0, 0, 0, 0) as the
                        // second.
                        if (i.BarcodeEnabled)
                        {
                            try
                            {
                                double height = 0;
                                double width = 0;
                                #region itsabarcode
                                BitmapImage source = new BitmapImage();
                                source.BeginInit();
                                using (System.Drawing.Image img = i.Barcode.GetImage(display, (Colour)_rowFont.Color, new Colour(0, 0, 0, 0)))
                                {
                                    // Each barcode is written to a temp file that the finalizer
                                    // deletes. The .bmp file is separate from the .tmp file
                                    // GetTempFileName creates, and both are deleted.
                                    string TmpPath = System.IO.Path.GetTempFileName();
                                    filesToDelete.Add(TmpPath);
                                    string FilePath = TmpPath.Replace(".tmp", ".bmp");
                                    filesToDelete.Add(FilePath);
                                    img.Save(FilePath);
                                    height = img.Height;
                                    width = img.Width;
                                    // The image drawn on the page is loaded back from the saved
                                    // .bmp path.
                                    BitmapImage src = new BitmapImage(new Uri(FilePath));

                                    // An image wider than a nonzero column width is scaled down
                                    // with its aspect ratio kept: a 200 x 50 image in a column 100
                                    // wide gives x = 0.5 and is drawn at 100 x 25. Narrower images
                                    // keep their pixel size.
                                    if (i.Width > 0)
                                    {
                                        if (i.Width < width)
                                        {
                                            double x = i.Width / width;
                                            width = x * width;
                                            height = x * height;
                                        }
                                    }
                                    // The image is drawn at the cell's top left corner; its height
                                    // is not limited here, which is why SetBarcodeRowHeight raised
                                    // the row height beforehand.
                                    dc.DrawImage(src, new Rect(teststart.X, teststart.Y, width, height));
                                    img.Dispose();
                                }
                                #endregion itsabarcode
                            }
                            catch (Exception)
                            {
                                // Any failure while making or drawing the barcode shows "barcode
                                // error" on one line, trimmed to the column width.
                                var writeme = Text.FormatText("barcode error", _rowFont);
                                if (i.Width > 0)
                                {
                                    writeme.MaxTextWidth = i.Width;
                                    writeme.MaxLineCount = 1;
                                    writeme.Trimming = TextTrimming.CharacterEllipsis;
                                }
                                dc.DrawText(writeme, teststart);
                            }
                        }
                        else
                        {
                            // Plain cells are kept to one line and trimmed with an ellipsis when
                            // the column has a width.
                            var formatted = Text.FormatText(display, _rowFont);
                            if (i.Width > 0)
                            {
                                formatted.MaxTextWidth = i.Width;
                                formatted.MaxLineCount = 1;
                                formatted.Trimming = TextTrimming.CharacterEllipsis;
                            }
                            dc.DrawText(formatted, teststart);
                        }

                        // The next column starts after this column's width plus the gap.
                        teststart.X = teststart.X + i.Width + _RowMargins;
                    }
                    // After each row a single white dot is drawn 20 units to the right of the
                    // control's Width, outside the page area.
                    teststart.X = this.Width + 20;
                    dc.DrawText(Text.FormatText(".", _hiddenFont), teststart);
                    // The row pitch is the measured row height plus the extra row spacing from the
                    // template.
                    teststart.Y = teststart.Y + this._rowHeight + _AdditionalRowHeight;
                    teststart.X = Horizcolumn_x;
                }
                // The footer uses "HH" (24 hour), like the cell values.
                string bottomOfReport = " created on " + _createTime.ToString("MM.dd.yyyy HH:mm");
                // The footer reads like "~  Page 2-1         created on ..." with the label from
                // the paginator, centered one row height below the last row.
                var pageNumber = Text.FormatText("~  Page " + _PageNumber + "        " + bottomOfReport + "  ~", _rowFont);
                teststart.Y = teststart.Y + this._rowHeight;
                teststart.X = (this.Width / 2) - (pageNumber.Width / 2);
                dc.DrawText(pageNumber, teststart);
                // A second white dot is drawn 10 units below the control's Height.
                teststart.Y = this.Height + 10;
                dc.DrawText(Text.FormatText(".", _hiddenFont), teststart);

            }
            catch (Exception x)
            {
                x.Message.ToString();
            }
        }


        /// <summary>
        /// Sets the gap after each column and after the line number column.
        /// </summary>
        private int _RowMargins = 5;

        /// <summary>
        /// Zero-based index of the first table row on this page.
        /// </summary>
        private int _CurrentRow;

        /// <summary>
        /// Number of rows this page draws.
        /// </summary>
        private int _Rows;

        /// <summary>
        /// Holds the columns that fit this page, in drawing order, with their names, headers,
        /// widths and barcode settings.
        /// </summary>
        private PageColumns _layout;

        /// <summary>
        /// Refers to the table shared with the paginator; rows are only read from it.
        /// </summary>
        private System.Data.DataTable _dataTable;

        /// <summary>
        /// Height of a "W" in the header font.
        /// </summary>
        private double _headerHeight;

        /// <summary>
        /// Height of a "W" in the row font, possibly raised to fit barcodes.
        /// </summary>
        private double _rowHeight;

        private int _rowsPerPage;

        /// <summary>
        /// Holds the page label, such as "1-2", shown in the footer.
        /// </summary>
        private string _PageNumber;

        private DateTime _createTime;
        private int _AdditionalRowHeight;
    }

    /// <summary>
    /// Defines a print column that by default has a random GUID string as ID, no maximum width and
    /// an empty translation mapping.
    /// </summary>
    [Serializable]
    public class PrintColumn
    {
        public string ID { get; set; }

        public int? MaxColumnWidth { get; set; }

        public TranslationMapping Mapping { get; set; }

        public PrintColumn()
        {
            MaxColumnWidth = null;
            Mapping = new TranslationMapping();
            ID = Guid.NewGuid().ToString();
        }
    }
}
