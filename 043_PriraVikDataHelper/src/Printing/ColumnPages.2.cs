/*
 * Splits sized print columns across pages by width. AddItem appends a column to the current page
 * while it fits within Width; otherwise it opens a new page and retries, narrowing any column that
 * no page could hold. CurrentPageWidth is the running total for the current page, and _index
 * tracks the last page because pages are only appended.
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

        public bool LineNumbers { get; set; }

        public double Width { get; set; }

        public int ColumnMargin { get; set; }

        public int Count
        {
            get
            {
                if (_pages == null)
                    return 0;
                return _pages.Count;
            }
        }

        private int _index;
        private List<PageColumns> Pages
        {
            get
            {
                return _pages;
            }
        }

        public PageColumns GetPage(int i)
        {
            // An index past the end returns a new empty page that is not added to the list.
            if (i < _pages.Count)
            {
                return _pages[i];
            }
            else
            {
                return new PageColumns();
            }
        }


        public ColumnPages()
        {
            _pages = new List<PageColumns>();
            // Starts at -1 so that the first AddPage moves it to 0; a new instance always has one
            // page.
            _index = -1;
            AddPage();

        }

        public void AddPage()
        {
            Pages.Add(new PageColumns());
            _index++;
        }

        public void AddItem(ColumnToPrintSized c)
        {
            // Only the margins of columns already placed are counted, not the margin of the new
            // column. With Width 500, ColumnMargin 10, line numbers on and 200-wide columns, the
            // first page reaches 50+210+210=470, and a third column (200+470>500) starts a new
            // page.
            if ((c.Width + CurrentPageWidth) > Width)
            {
                // A column wider than the page less the line number gutter is narrowed to that
                // space minus 2 and marked TrimText. With Width 500 and no line numbers, a 700 wide
                // column becomes 498.
                double gutter = LineNumbers ? 50 : 0;
                if (c.Width + gutter > Width)
                {
                    AddPage();

                    if (c.Width > 2)
                    {
                        c.Width = Width - gutter - 2;
                        c.TrimText = true;
                    }
                    // On the new page, CurrentPageWidth is just the gutter, so the narrowed column
                    // (Width-gutter-2 plus gutter) fits.
                    AddItem(c);
                }
                else
                {
                    AddPage();
                    AddItem(c);
                }
            }
            else
            {
                Pages[_index].ColumnsOnPage.Add(c);
            }

        }

        public double CurrentPageWidth
        {
            get
            {
                double total = 0;
                if (LineNumbers)
                {
                    // A 50-unit line number gutter is reserved before any column.
                    total += 50;
                }
                // If reading the current page throws, the total gathered so far is returned.
                try
                {
                    foreach (ColumnToPrintSized c in Pages[_index].ColumnsOnPage)
                    {
                        total += (c.Width + ColumnMargin);
                    }
                }
                catch (Exception)
                {
                }
                return total;
            }
        }
    }
}
