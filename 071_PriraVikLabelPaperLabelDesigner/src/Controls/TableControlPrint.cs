/*
 * Builds the printed form of one page of a Table: header panels from
 * tableHeaderItemPrintingTemplate above a Grid of cells from tableColumnItemPrintingTemplate, each
 * filled from a row of IntegrationData. CurrentPage selects MaxItemsPerPage consecutive data rows,
 * and DuplicateOnAllPages makes pages past the data repeat from the first row. Draw runs only when
 * TableItem is replaced, through the control's own OnTableItemChanged routed event. Changes inside
 * an assigned table do not redraw it. Exceptions are caught around each cell's placement, each row
 * and the whole draw, so one failure leaves the rest of the page in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabel.Converters;
using PriraVik.Imaging.Barcode;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public class TableControlPrint : StackPanel
    {
        /// <summary>
        /// The metadata default is a shared Table instance. The change callback does not fire for
        /// it, so a control that is never assigned a TableItem draws nothing.
        /// </summary>
        public static DependencyProperty TableItemProperty =
            DependencyProperty.Register("TableItem", typeof(Table), typeof(TableControlPrint),
            new PropertyMetadata(new Table(), new PropertyChangedCallback(OnTableItemChangedInvalidated)));
       
        public Table TableItem
        {
            get { return (Table)GetValue(TableItemProperty); }
            set { SetValue(TableItemProperty, value); }
        }

        /// <summary>
        /// Only raises the routed event; no property or collection change on the table is
        /// subscribed here.
        /// </summary>
        protected virtual void TableItemChanged(Table oldValue, Table newValue)
        {
            RoutedPropertyChangedEventArgs<Table> evnt = new RoutedPropertyChangedEventArgs<Table>(oldValue, newValue);
            evnt.RoutedEvent = TableItemChangedEvent;
            RaiseEvent(evnt);
        }

        public static readonly RoutedEvent TableItemChangedEvent =
            EventManager.RegisterRoutedEvent("OnTableItemChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Table>), typeof(TableControlPrint));

        public event RoutedPropertyChangedEventHandler<Table> OnTableItemChanged
        {
            add { AddHandler(TableItemChangedEvent, value); }
            remove { RemoveHandler(TableItemChangedEvent, value); }
        }

        private static void OnTableItemChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TableControlPrint viewer = (TableControlPrint)d;
            Table oldValue = (Table)e.OldValue;
            Table newValue = (Table)e.NewValue;
            viewer.TableItemChanged(oldValue, newValue);
        }

        public TableControlPrint()
        {
            // Every replacement of TableItem reaches Draw through this handler; exceptions from
            // Draw are discarded.
            this.OnTableItemChanged += new RoutedPropertyChangedEventHandler<Table>(TableControl_OnTableItemChanged);
        }



        void TableControl_OnTableItemChanged(object sender, RoutedPropertyChangedEventArgs<Table> e)
        {
            try
            {
                Draw();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Clears and rebuilds the page from TableItem. A null table or one with no columns returns
        /// before Clear, so whatever was drawn before stays.
        /// </summary>
        private void Draw()
        {
            try
            {
                if (this.TableItem == null)
                {
                    return;
                }
                if (this.TableItem.Columns.Count == 0)
                {
                    return;
                }

                this.Children.Clear();

                string headerTemplateName = "tableHeaderItemPrintingTemplate";
                string columnTemplateName = "tableColumnItemPrintingTemplate";

                double headerMaxHeight = 10;
                foreach (ColumnItem item in this.TableItem.Columns)
                {
                    if (item.MaxHeight > headerMaxHeight)
                    {
                        headerMaxHeight = item.MaxHeight;
                    }
                }


                //Build Top Header of table
                this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                this.Orientation = System.Windows.Controls.Orientation.Vertical;

                // Index of the first data row on this page. Example: 10 items per page and
                // CurrentPage 2 give startIndex 20.
                int startIndex = this.TableItem.MaxItemsPerPage * this.TableItem.CurrentPage;

                // When the page starts past the last data row and pages are not duplicated, the
                // panel stays empty, since its children were already cleared. Example: 25 rows, 10
                // per page and CurrentPage 3 give 30, past index 24, so nothing is drawn.
                if (startIndex > this.TableItem.IntegrationData.Length-1 && this.TableItem.DuplicateOnAllPages==false)
                {
                    return;
                }
                
                DataTemplate headerTemplate = this.FindResource(headerTemplateName) as DataTemplate;
                DataTemplate columnTemplate = this.FindResource(columnTemplateName) as DataTemplate;

                StackPanel headers = new StackPanel();
                headers.Orientation = System.Windows.Controls.Orientation.Horizontal;
                foreach (ColumnItem col in this.TableItem.Columns)
                {
                    StackPanel hea = headerTemplate.LoadContent() as StackPanel;
                    hea.DataContext = col;
                    headers.Children.Add(hea);
                }
                this.Children.Add(headers);



                Grid gridTable = new Grid();
                gridTable.Margin = new Thickness(0);


                //Create Column Properties
                for (int c = 0; c < this.TableItem.Columns.Count; c++)
                {
                    gridTable.ColumnDefinitions.Add(new ColumnDefinition());
                }

                //Create Rows Properties
                if (startIndex > this.TableItem.IntegrationData.Length - 1)
                {
                    // With DuplicateOnAllPages set, a page beyond the data restarts at row 0 and
                    // repeats the first page's rows. In the example above, page 3 shows rows 0 to
                    // 9.
                    startIndex = 0;
                }
                // For each existing data index from startIndex up to startIndex + MaxItemsPerPage
                // inclusive, adds one row definition. When RowPadding is positive, a spacer row
                // follows each one.
                for (int i = startIndex; i < startIndex + this.TableItem.MaxItemsPerPage + 1; i++)
                {
                    if (i < this.TableItem.IntegrationData.Length )
                    {
                        RowDefinition rd = new RowDefinition();
                        gridTable.RowDefinitions.Add(rd);
                        if (this.TableItem.RowPadding > 0)
                        {
                            RowDefinition rdx = new RowDefinition();
                            // Spacer rows have a fixed height of RowPadding, while data rows keep
                            // the default star height and share the remaining space.
                            rdx.Height = new GridLength(this.TableItem.RowPadding);
                            gridTable.RowDefinitions.Add(rdx);
                        }
                    }
                }
                
                for (int x = 0; x < this.TableItem.MaxItemsPerPage; x++)
                {
                    try 
                    {
                        // Slots past the end of IntegrationData are skipped, so the last page can
                        // show fewer rows than MaxItemsPerPage.
                        if (x + startIndex < this.TableItem.IntegrationData.Length)
                        {
                            gridTable.RowDefinitions.Add(new RowDefinition());

                            // Page row x maps to data row x + startIndex; with startIndex 20, x =
                            // 3 reads IntegrationData[23].
                            string[] rowData = this.TableItem.IntegrationData[x + startIndex];
                            int cc = 0;
                            foreach (ColumnItem col in this.TableItem.Columns)
                            {


                                // Row text, image bytes and style are set on the object Clone
                                // returns rather than on col, which is read again for the next
                                // row.
                                ColumnItem c = (ColumnItem)col.Clone();

                                //CREATE TEMPLATES
                                if (c.Template is Barcode)
                                {
                                    Barcode b = (Barcode)c.Template;
                                    // The value is taken by column position. GetRowValue gives an
                                    // empty string when the row has fewer entries than there are
                                    // columns, or the entry is null.
                                    b.IntegrationFormattedText = GetRowValue(rowData, cc);
                                    // The marker value BLANK_BARCODE replaces the barcode with a
                                    // new TextItem for this cell.
                                    if (b.IntegrationFormattedText == "BLANK_BARCODE")
                                    {
                                        c.Template = new TextItem();
                                    }
                                }
                                else if (col.Template is CheckItem)
                                {
                                    CheckItem ck = (CheckItem)c.Template;
                                    // Joins prefix, value and suffix with single spaces, then
                                    // trims the ends. Start "Lot", value " 42 " and end "" give
                                    // "Lot 42 ", then "Lot 42". An empty value between two
                                    // nonempty parts leaves an inner double space.
                                    ck.IntegrationFormattedText = ck.staticTextStart.Trim() + " " + GetRowValue(rowData, cc).Trim() + " " + ck.staticTextEnd.Trim();
                                    ck.IntegrationFormattedText = ck.IntegrationFormattedText.Trim();
                                }
                                else if (col.Template is TextItem)
                                {
                                    TextItem t = (TextItem)c.Template;
                                    t.IntegrationFormattedText = t.staticTextStart.Trim() + " " + GetRowValue(rowData, cc).Trim() + " " + t.staticTextEnd.Trim();
                                    t.IntegrationFormattedText = t.IntegrationFormattedText.Trim();
                                }
                                else if (col.Template is ImageItem)
                                {
                                    // The row value is either the marker BLANK_IMAGE, which clears
                                    // the image bytes, or an existing file path whose bytes are
                                    // loaded. Any other value leaves the cloned image unchanged.
                                    string s = GetRowValue(rowData, cc).Trim();
                                    if (s == "BLANK_IMAGE")
                                    {
                                        ImageItem image = (ImageItem)c.Template;
                                        image.ImageBytes = null;
                                    }
                                    else if (System.IO.File.Exists(s))
                                    {
                                        ImageItem image = (ImageItem)c.Template;
                                        // A failed read is ignored, and the cell keeps the cloned
                                        // image.
                                        try
                                        {
                                            image.ImageBytes = System.IO.File.ReadAllBytes(s);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                }
                                else if (col.Template is LineItem
                                        || col.Template is OvalItem
                                        || col.Template is Rectangle)
                                {

                                }
                                else if (col.Template is RichTextItem)
                                {
                                    // These item types throw here. The per-row catch then skips
                                    // the rest of this row's cells, keeps those already added, and
                                    // drawing continues with the next row.
                                    throw new Exception("TableControlPrint does not support PriraVik.Label.PaperLabel.RichTextItem");
                                }
                                else if (col.Template is PriraVikLabel)
                                {
                                    throw new Exception("TableControlPrint does not support PriraVik.Label.PaperLabel.PriraVikLabel");
                                }
                                else if (col.Template is Stacked)
                                {
                                    throw new Exception("TableControlPrint does not support PriraVik.Label.PaperLabel.Stacked");
                                }

                                // The style is looked up by the page-relative row x, not the data
                                // index, so styles apply to the same positions on every page.
                                AdditionalRowStyle additionalStyle = this.TableItem.GetAddtionalStyle(x, cc);
                                UpdateCellStyle.Update(ref c, additionalStyle);


                                //Add to control
                                try
                                {
                                    Border bdr = columnTemplate.LoadContent() as Border;

                                    // Blank cells are placed and styled but get no item template.
                                    if (additionalStyle.BlankCellEnabled == true)
                                    {
                                        c.Template = null;
                                    }

                                    bdr.DataContext = c;
                                    gridTable.Children.Add(bdr);
                                    Grid.SetColumn(bdr, cc);

                                    // With padding, data rows sit on even grid rows and spacers on
                                    // odd ones: x = 0, 1, 2 map to rows 0, 2, 4.
                                    if (this.TableItem.RowPadding > 0)
                                    {
                                        int k = x * 2;
                                        Grid.SetRow(bdr, k);
                                    }
                                    else
                                    {
                                        Grid.SetRow(bdr, x);
                                    }
                                }
                                catch (Exception xxxxx)
                                {
                                    xxxxx.Message.ToString();
                                }

                                cc++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }

                this.Children.Add(gridTable);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        private void AppendTimeChange(ref String s, DateTime start, String comment)
        {
            TimeSpan ts = DateTime.Now.Subtract(start);
            s = s + ts.Seconds.ToString("00") + ":" + ts.Milliseconds.ToString("00") + ":" + ts.Ticks.ToString("000000") + "\t" + comment + "\r\n";
        }

        /// <summary>
        /// Returns data[index], or an empty string when index is past the end or the entry is null.
        /// A row of length 2 asked for index 3 yields "".
        /// </summary>
        private string GetRowValue(string[] data, int index)
        {
            if (index > data.Length-1)
            {
                return "";
            }
            if (data[index]==null)
            {
                return "";
            }

            return data[index];
        }
    }


}
