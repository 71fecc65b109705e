/*
 * Splits an ordered series of sized columns into pages that each fit a fixed width, for tables too
 * wide for one sheet. Columns arrive one at a time through AddItem, and each goes on the current,
 * last page. A new page is started when a column would overflow the current one. CurrentPageWidth
 * is the running total that check compares against. GetPage hands back one page's column list by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.DataHelper.Printing
{
	[Serializable]
	public class ColumnPages
	{
		private List<PageColumns> _pages;
		private int _index;
		public bool LineNumbers { get; set; }
		public double Width { get; set; }
		public int ColumnMargin { get; set; }
		public int Count
		{
			get
			{
				if (_pages == null)
				{
					return 0;
				}
				else
				{
					return _pages.Count;
				}
			}
		}
		private List<PageColumns> Pages
		{
			get
			{
				return _pages;
			}
		}
		/// <summary>
		/// An index at or above Count yields a new empty page instead of throwing.
		/// </summary>
		public PageColumns GetPage(int i)
		{
			if (i < _pages.Count)
			{
				return _pages[i];
			}
			return new PageColumns();
		}
		/// <summary>
		/// Starts with one empty page, so _index is 0 and AddItem always has a current page.
		/// </summary>
		public ColumnPages()
		{
			_pages = new List<PageColumns>();
			_index = -1;
			AddPage();
		}
		public void AddPage()
		{
			Pages.Add(new PageColumns());
			_index++;
		}
		/// <summary>
		/// Example with Width 700, LineNumbers on and ColumnMargin 10: the page starts at 50, and
		/// three 200-wide columns bring it to 260, 470 and 680. A fourth fails 200 + 680 &gt; 700,
		/// so it opens page two.
		/// </summary>
		public void AddItem(ColumnToPrintSized c)
		{
			if (c.Width + this.CurrentPageWidth > this.Width)
			{
				//adding this would make it too big
				double emptyPageWidth = LineNumbers ? 50 : 0;
				// This tests the column against an empty page that holds only the 50-unit
				// line-number reserve. A column wider than that can never fit, so it is cut to the
				// page width less the reserve and 2, and marked for trimming before the retry.
				if (c.Width + emptyPageWidth > this.Width)
				{
					//its too big for the page, add it but trim it
					this.AddPage();
                    if (c.Width > 2)
                    {
                        c.Width = this.Width - emptyPageWidth - 2;
                        c.TrimText = true;
                    }
					this.AddItem(c);
				}
				else
				{
					this.AddPage();
					this.AddItem(c);
				}
				return;
			}
			Pages[_index].ColumnsOnPage.Add(c);
		}
		/// <summary>
		/// The total is the 50-unit reserve when line numbers are on, plus each column's width and
		/// ColumnMargin.
		/// </summary>
		public double CurrentPageWidth
		{
			get
			{
				double ret = 0;
				if (LineNumbers)
				{
					ret += 50;
				}
				try
				{
					foreach (ColumnToPrintSized c in Pages[_index].ColumnsOnPage)
					{
						ret += c.Width;
						ret += ColumnMargin;
					}
				}
				catch (Exception)
				{
				}
				return ret;
			}
		}
	}
}
