/*
 * Draws one printed page of a table as a WPF control: an optional centred title, a header row, a
 * rule, a band of data rows, and a footer with the page label and creation time. TabularPaginator
 * builds one per page and passes the starting row index, the row count and the column slice for
 * that page. Everything is drawn in OnRender from the shared DataTable. Barcode cells are rendered
 * to temporary image files, whose paths are collected in filesToDelete and removed when the
 * finalizer runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace PriraVik.DataHelper.Printing
{
	public class PageElement : UserControl
	{
		private int PageMargin;
		public List<string> filesToDelete;
		/// <summary>
		/// At finalization, deletes the temporary barcode image files. A file that cannot be
		/// deleted is skipped, and the rest are still tried.
		/// </summary>
		~PageElement()
		{
			if (filesToDelete != null)
			{
				foreach (string fn in filesToDelete)
				{
					try
					{
						if (File.Exists(fn))
						{
							File.Delete(fn);
						}
					}
					catch (Exception e)
					{
						e.Message.ToString();
					}

				}
			}

		}
		private int _CurrentRow;
		private int _RowMargins = 5;
		private int _Rows;
		private Fontz _rowFont { get; set; }
		private Fontz _headerFont { get; set; }
		private Fontz _hiddenFont { get; set; }
		private PageColumns _layout;
		private DataTable _dataTable;
		private double _headerHeight;
		private double _rowHeight;
		private bool _LineNumbers { get; set; }
		private int _rowsPerPage;
		private Fontz _titleFont { get; set; }
		private string _title { get; set;}
		private string _PageNumber;
		private DateTime _createTime;
		private int _AdditionalRowHeight;
		/// <summary>
		/// rowMargins is the horizontal gap left after each column and after the line-number
		/// column; TabularPaginator passes its column spacing here. pageMargin is the left and top
		/// offset, and it is also taken off both sides for the header rule.
		/// </summary>
		public PageElement(
			int currentRow, 
			int rows, 
			Fontz rowFont,
			Fontz headerFont,
			PageColumns pageLayout,
			ref DataTable data,
			System.DateTime CreateTime,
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
				// Header and row heights are measured from a single W in each font;
				// SetBarcodeRowHeight may then raise the row height.
				_headerHeight = Text.FormatText("W", headerFont).Height;
				_rowHeight = Text.FormatText("W", rowFont).Height;
				SetBarcodeRowHeight();
				_RowMargins = rowMargins;
			}
			catch (Exception e)
			{
				e.Message.ToString();
			}
		}
		/// <summary>
		/// Raises the row height to the tallest barcode, plus one line of the barcode font where
		/// its caption is shown. Example: a 13-high text row with a 40-high barcode and a 12-high
		/// caption becomes 52.
		/// </summary>
		private void SetBarcodeRowHeight()
		{
			try
			{
				foreach (ColumnToPrintSized c in this._layout.ColumnsOnPage)
				{
					if (c.BarcodeEnabled)
					{
						double captionHeightPad = 0;
						if (c.Barcode.captionTextShown)
						{
							captionHeightPad = Text.FormatText("W", c.Barcode.Font).Height;
						}
						if (this._rowHeight < c.Barcode.height + captionHeightPad)
						{
							this._rowHeight = c.Barcode.height + captionHeightPad;
						}
					}
				}
			}
			catch (Exception e)
			{
				e.StackTrace.ToString();
				e.Message.ToString();
			}
		}
		/// <summary>
		/// Makes a white copy of the row font's family and size, used for the dots drawn outside
		/// the page edges.
		/// </summary>
		private void CreateHiddenFont(Fontz z)
		{
			_hiddenFont = new Fontz();
			_hiddenFont.Color = Colors.White;
			_hiddenFont.size = z.size;
			_hiddenFont.familyName = z.familyName;
		}
		protected override void OnRender(DrawingContext dc)
		{
			try
			{
				// The drawing cursor starts at the page margin on both axes. It moves right across
				// columns and down across rows.
				int X = PageMargin;
				int Y = PageMargin;
				Point printPoint = new Point(X, Y);
				if (_title != null && _title.Trim() != "")
				{
					try
					{
						// The title is centred on the full control width. One blank row height is
						// left below it before the header.
						FormattedText title = Text.FormatText(_title, _titleFont);
						double centerTitle = this.Width / 2;
						centerTitle -= title.Width / 2;
						printPoint.X = centerTitle;
						dc.DrawText(title, printPoint);
						printPoint.Y += title.Height;
						printPoint.Y += _rowHeight;
					}
					catch (Exception e)
					{
						e.Message.ToString();
					}
				}
				printPoint.X = X;
				double lineNumbersWidth = 0;
				// With line numbers on, the heading Row is drawn first, and its measured width
				// becomes the width limit of the number in every row.
				if (_LineNumbers)
				{
					FormattedText lineNumberHeading = Text.FormatText("Row", _headerFont);
					dc.DrawText(lineNumberHeading, printPoint);
					lineNumbersWidth = lineNumberHeading.Width;
					printPoint.X += lineNumbersWidth + _RowMargins;

				}

				foreach (ColumnToPrintSized column in _layout.ColumnsOnPage)
				{

					FormattedText text = Text.FormatText(column.Header, _headerFont);
					// A zero-width column draws its header untrimmed.
					if (column.Width > 0)
					{
						text.MaxTextWidth = column.Width;
						text.Trimming = TextTrimming.CharacterEllipsis;
					}
					dc.DrawText(text, printPoint);
					printPoint.X += column.Width + _RowMargins;
				}
				printPoint.X = X;
				printPoint.Y += _headerHeight;
				
				// A 2-unit black rule spans the page between both margins, then a 4-unit gap comes
				// before the first row.
				double replaceWidth = this.Width - PageMargin * 2;
				dc.DrawRectangle(Brushes.Black, null, new Rect(printPoint, new Size(replaceWidth ,2)));
				printPoint.Y += 4;
				// Prints rows _CurrentRow through _CurrentRow + _Rows - 1 of the DataTable; the
				// line number shown is that zero-based row index.
				for (int i = _CurrentRow; i < (_CurrentRow + _Rows); i++)
				{
					
					if (_LineNumbers)
					{
						FormattedText Line = Text.FormatText(i.ToString(), _rowFont);
						Line.MaxTextWidth = lineNumbersWidth;
						dc.DrawText(Line, printPoint);
						printPoint.X += lineNumbersWidth + _RowMargins;
					}
					foreach (ColumnToPrintSized c in _layout.ColumnsOnPage)
					{
						string s = "";
						string columnLookup = c.ColumnName;
						bool tryFind = false;
						// The column name is matched as is first. Failing that, a leading -> is
						// dropped, and then any further -> becomes a dot. Example: ->Order->Date
						// tries Order->Date, then Order.Date. With no match the cell prints error.
						if (_dataTable.Columns.Contains(columnLookup))
						{
							tryFind = true;
						}
						else
						{
							if (columnLookup.StartsWith("->"))
							{
								columnLookup = columnLookup.Substring(2).Trim();
								if (_dataTable.Columns.Contains(columnLookup))
								{
									tryFind = true;
								}
								else
								{
									columnLookup = columnLookup.Replace("->", ".").Trim();
									if (_dataTable.Columns.Contains(columnLookup))
									{
										tryFind = true;
									}
								}
							}
							
						}
						if (tryFind)
						{
							DataRow row = _dataTable.Rows[i];
							object o = row[columnLookup];
							// These are the same formats Text uses to size columns. A value with
							// hour and minute both 0 prints without a time; otherwise the time is
							// on a 24-hour clock.
							if (o is DateTime)
							{
								DateTime dt = (DateTime)o;
								if (dt.Hour == 0 && dt.Minute == 0)
								{
									s = dt.ToString("MM.dd.yyyy");
								}
								else
								{
									s = dt.ToString("MM.dd.yyyy HH:mm");
								}
							}
							else if (o is bool)
							{
								// Booleans print as Yes or No.
								if (((bool)o) == true)
								{
									s = "Yes";
								}
								else
								{
									s = "No";
								}
							}
							else
							{
								s = o.ToString();
							}
							
						}
						else
						{
							s = "error";
						}
						// A barcode cell is drawn as an image generated from the cell text, in the
						// row font's colour on a transparent background. Any failure prints
						// barcode error in its place, trimmed like normal text.
						if (c.BarcodeEnabled)
						{
							try
							{
								
								double height = 0;
								double width = 0;
								System.Windows.Media.Imaging.BitmapImage bi = new BitmapImage();
								bi.BeginInit();
								using (System.Drawing.Image img = c.Barcode.GetImage(s, _rowFont.Color, new Colour((byte)0, (byte)0, (byte)0, (byte)0)))
								{
									// Both the temp file and its .bmp-named twin are queued for
									// deletion before the image is saved.
									string tmpFile = System.IO.Path.GetTempFileName();
									filesToDelete.Add(tmpFile);
									string file = tmpFile.Replace(".tmp", ".bmp");
									filesToDelete.Add(file);
									img.Save(file);
									height = img.Height;
									width = img.Width;
									System.Windows.Media.ImageSource source = new BitmapImage(new Uri(file));

									// An image wider than a positive column width is scaled down
									// with its aspect ratio kept. Example: a 200 by 60 image in a
									// 100-wide column is drawn 100 by 30.
									if (c.Width > 0 && c.Width < width)
									{
										double scale = c.Width / width;
										width = width * scale;
										height = height * scale;
									}
									dc.DrawImage(source, new Rect(printPoint.X, printPoint.Y, width, height));
								}
							}
							catch (Exception)
							{
								FormattedText text = Text.FormatText("barcode error", _rowFont);
								if (c.Width > 0)
								{
									text.MaxTextWidth = c.Width;
									text.MaxLineCount = 1;
									text.Trimming = TextTrimming.CharacterEllipsis;
								}
								dc.DrawText(text, printPoint);
							}
						}
						else
						{
							FormattedText text = Text.FormatText(s, _rowFont);
							// A positive width limits the cell to one line, with an ellipsis where
							// it is cut.
							if (c.Width > 0)
							{
								text.MaxTextWidth = c.Width;
								text.MaxLineCount = 1;
								text.Trimming = TextTrimming.CharacterEllipsis;
							}
							dc.DrawText(text, printPoint);
						}
						
						printPoint.X += c.Width + _RowMargins;
					}
					// After each row, a white dot is drawn 20 units past the right edge of the
					// control.
					printPoint.X = this.Width + 20;
					dc.DrawText(Text.FormatText(".", _hiddenFont), printPoint);
				
					// Rows advance by the row height plus the extra row spacing.
					printPoint.Y += _rowHeight + _AdditionalRowHeight;
					printPoint.X = X;
				}
				// The footer holds the page label and the creation time in MM.dd.yyyy HH:mm
				// between tildes. It is centred one row height below the last row.
				string printTime = " created on " + _createTime.ToString("MM.dd.yyyy HH:mm");
				string pageNumber = "~  Page " + _PageNumber + "        " + printTime + "  ~";
				FormattedText footer = Text.FormatText(pageNumber, _rowFont);
				printPoint.Y += _rowHeight;
				printPoint.X = (this.Width / 2) - (footer.Width / 2);
				dc.DrawText(footer, printPoint);
				// A last white dot is drawn 10 units below the bottom edge.
				printPoint.Y = this.Height + 10;
				dc.DrawText(Text.FormatText(".", _hiddenFont), printPoint);
			}
			catch (Exception e)
			{
				e.Message.ToString();
			}
			
			
		}
	}
}
