/*
 * Lays a DataTable out as WPF document pages for printing. Setting PageSize, done last in the
 * constructor, splits the columns into page-wide slices through ColumnPages and works out how many
 * rows fit on a page. Pages run band by band: each band of rows is printed once per column slice.
 * GetPage builds a PageElement for the matching rows and slice, and PageCount is bands times
 * slices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows;
using System.Data;
using System.Windows.Media;

namespace PriraVik.DataHelper.Printing
{ 
	public class TabularPaginator : DocumentPaginator
	{
		private Size _PageSize;
		private int _PageMargin = 75;
		private int _columnMargin;
		private ColumnPages pages { get; set; }
		private Fontz _rowFont { get; set; }
		private Fontz _headerFont { get; set; }
		private double rowHeight;
		private double headerHeight;
		private Fontz _titleFont { get; set; }
		private string _Title { get;  set; }

		private int _rowsPerPage;
		private DataTable _dataToPrint;
		private bool _LineNumbers;
		private DateTime _CreateTime;
		private int _AdditionalRowHeight;
		private List<ExportSource.ExportColumn> _Columns;
		public TabularPaginator(
			Size pageSize, 
			DataTable dt, 
			string title,
			Fontz titleFont,
			Fontz rowFont,
			Fontz headerFont,
			bool lineNumbers,
			List<ExportSource.ExportColumn> columns,
			int? spacingBetweenRows,
			int? spacingBetweenColumns,
			int pageMargin)
		{
			_Title = title;
			_titleFont = titleFont;
			_rowFont = rowFont;
			_headerFont = headerFont;
			_LineNumbers = lineNumbers;
			if (spacingBetweenRows != null)
			{
				_AdditionalRowHeight = (int)spacingBetweenRows;
			}
			else
			{
				_AdditionalRowHeight = 0;
			}
			rowHeight = Text.FormatText("W", _rowFont).Height;
            headerHeight = Text.FormatText("W", _headerFont).Height;

			pages = new ColumnPages();
			_CreateTime = System.DateTime.Now;
			_Columns = columns;
			// The extra row spacing is folded into rowHeight here, so the count of rows per page
			// includes it; null spacing counts as 0.
			rowHeight += _AdditionalRowHeight;
			
			if (spacingBetweenColumns != null)
			{
				_columnMargin = (int)spacingBetweenColumns;

			}
			else
			{
				_columnMargin = 0;
			}
			_PageMargin = pageMargin;
			_dataToPrint = dt;
			_currentRow = 0;
			PageSize = pageSize;//triggers page height
		}
		/// <summary>
		/// Rebuilds the column slices from scratch against the printable width, which is the page
		/// width minus both margins.
		/// </summary>
		private void CalculateRowInformation()
		{
			pages = new ColumnPages();
			pages.Width = this.PageSize.Width - _PageMargin * 2;
			pages.ColumnMargin = _columnMargin;
			pages.LineNumbers = _LineNumbers;
			if (_Columns != null)
			{
				foreach (ExportSource.ExportColumn x in this._Columns)
				{
					ColumnToPrintSized c = new ColumnToPrintSized();
					c.ColumnName = x.Mapping.OutputColumnName;
					c.Header = x.Mapping.OutputColumnName;
					if (x.Barcode != null)
					{
						c.Barcode = x.Barcode;
					}
					// A fixed width is taken as a character count, sized as that many W's in the
					// header font, with text trimming on. Barcode columns instead use the number
					// directly as their width.
					if(x.FixedWidth != null)//string length fixed
					{
						string likeLengthOf  = SomeLengthString((int)x.FixedWidth);//gets string of length x
						double size = Text.FormatText(likeLengthOf, _headerFont).Width;
						c.TrimText = true;
						c.Width = size;
						
						if (x.BarcodeEnabled)
						{
							c.Width = (double)x.FixedWidth;
						}
					}
					else
					{
						// Otherwise the width is the larger of the widest data value and the
						// header text. For a barcode column, a barcode is built from a W string as
						// long as the longest value; if it is wider, its width plus 5 is used, and
						// errors are ignored.
						double colTextSize = Text.ColumnLength(x.Mapping.OutputColumnName, this._dataToPrint, this._rowFont);
						double colHeaderSize = Text.FormatText(x.Mapping.OutputColumnName, this._headerFont).Width;
						if (x.BarcodeEnabled)
						{
							try
							{
								string firstRowText = Text.GetText(x.Mapping.OutputColumnName, this._dataToPrint);
								int barcodeSize = x.Barcode.GetImage(firstRowText, new Colour(), new Colour()).Width;
								if (barcodeSize > colTextSize)
								{
									colTextSize = barcodeSize + 5;
								}
							}
							catch (Exception)
							{
							}
						}
						if (colHeaderSize > colTextSize)
						{
							c.Width = colHeaderSize;
						}
						else
						{
							c.Width = colTextSize;
						}
					}
					pages.AddItem(c);
				}
					
			}
			// A title takes its own height plus one row height, the same gap PageElement leaves
			// below it.
			double titleHeight = 0;
			if (_Title != null && _Title.Trim() != "")
			{
				FormattedText title = Text.FormatText(_Title, this._titleFont);
				titleHeight = title.Height + rowHeight;
			}
			
			
			// Usable height is the page height less both margins, the header, 5 and the title.
			// Example: a page 816 high, margin 50, header 16 and no title leaves 695. Rows of 13.3
			// round up to 14, 695 / 14 = 49.6 rounds to 50, and keeping 2 rows spare gives 48.
			double height = PageSize.Height;
			rowHeight = Math.Ceiling(rowHeight);
			height -= _PageMargin;
			height -= headerHeight;
			height -= 5;
			height -= _PageMargin;
			height -= titleHeight;

			if (this.rowHeight > 0)
			{
				_rowsPerPage = Convert.ToInt16(height / rowHeight);
			}
			else
			{
				// A zero row height falls back to 20 rows.
				_rowsPerPage = 20;
			}
			if (_rowsPerPage > 0)
			{
				_rowsPerPage -= 2;
			}
			// At least one row always goes on each page.
			if (_rowsPerPage < 1)
			{
				_rowsPerPage = 1;
			}


		}
		/// <summary>
		/// Returns i W characters; for 0 or less it returns none.
		/// </summary>
		private static string SomeLengthString(int i)
		{
			string s = "";
			for (int j = 0; j < i; j++)
			{
				s += "W";
			}
			return s;
		}
		public int NumberOfPagesPerRow
		{
			get 
			{
				return pages.Count; 
			}
		}
		private int _currentRow;
		/// <summary>
		/// pageNumber / slices picks the band and pageNumber % slices picks the slice, labelled 3-2
		/// for page 7 with 3 slices. _currentRow only moves forward, by one page of rows each time
		/// a band's first slice is asked for after page 0. Pages must therefore be requested once
		/// each, in ascending order.
		/// </summary>
		public override DocumentPage GetPage(int pageNumber)
		{
			try
			{
				int printIteration = pageNumber / pages.Count;
				int pageInIteration = pageNumber % pages.Count;

				if (pageInIteration == 0 && pageNumber > 0)
				{
					_currentRow += _rowsPerPage;
				}
				string pageNumberString = (printIteration + 1) + "-" + (pageInIteration + 1);
				// The last band gets only the rows that are left.
				int rows = Math.Min(_rowsPerPage, (_dataToPrint.Rows.Count - _currentRow));
				PageElement page = new PageElement(_currentRow, rows, this._rowFont, this._headerFont, pages.GetPage(pageInIteration),
					ref _dataToPrint, this._CreateTime, _columnMargin, _PageMargin, pageNumberString, _LineNumbers, _titleFont, _Title, _AdditionalRowHeight);
					
				page.Width = PageSize.Width;
				page.Height = PageSize.Height;

				page.Measure(PageSize);
				page.Arrange(new Rect(new Point(0, 0), PageSize));

				DocumentPage p = new DocumentPage(page);

				return p;
			}
			catch (Exception e)
			{
				e.Message.ToString();
			}
			// Any failure while building the page returns null.
			return null;
			
		}
		public override bool IsPageCountValid
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Bands are the row count divided by rows per page, rounded up; that number is multiplied
		/// by the slice count. Example: 100 rows at 48 per page with 2 slices gives 3 × 2 = 6
		/// pages, and an empty table gives 0.
		/// </summary>
		public override int PageCount
		{
			get
			{
				int iterations = (_dataToPrint.Rows.Count / _rowsPerPage);
				int rowsPrintedLastPage = (_dataToPrint.Rows.Count % _rowsPerPage);
				if (rowsPrintedLastPage > 0)
				{
					iterations++;
				}
				return iterations * NumberOfPagesPerRow;
			}
		}
		public override Size PageSize
		{
			get
			{
				return _PageSize;
			}
			// Every assignment recomputes the column slices and the rows per page.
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
}
