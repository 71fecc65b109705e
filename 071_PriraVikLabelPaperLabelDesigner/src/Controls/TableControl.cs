/*
 * Renders a design-time preview of a Table as a vertical panel. A horizontal row of header panels
 * comes from the tableHeaderItemDesignerTemplate resource, above a Grid with one column per
 * ColumnItem and MaxItemsPerPage rows of cells from tableColumnItemDesignerTemplate. Draw rebuilds
 * everything when TableItem is replaced, when a property of the current table changes, or when its
 * Columns or AdditionalStyles collections change. The dependency property callback raises the
 * OnTableItemChanged routed event. The control's own handler for that event moves the
 * PropertyChanged subscription to the new table before redrawing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabel.Converters;
using PriraVik.Imaging.Barcode;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public class TableControl : StackPanel
    {
        /// <summary>
        /// The metadata default is one Table instance shared by every TableControl that is never
        /// given its own TableItem. WPF runs the change callback only when the value actually
        /// changes, not for this default.
        /// </summary>
        public static DependencyProperty TableItemProperty =
            DependencyProperty.Register("TableItem", typeof(Table), typeof(TableControl),
            new PropertyMetadata(new Table(), new PropertyChangedCallback(OnTableItemChangedInvalidated)));

        public Table TableItem
        {
            get { return (Table)GetValue(TableItemProperty); }
            set { SetValue(TableItemProperty, value); }
        }

        /// <summary>
        /// The routed event is raised first, so the handler attached in the constructor redraws
        /// before the collection subscriptions below are made. Only the new table's Columns and
        /// AdditionalStyles are subscribed here.
        /// </summary>
        protected virtual void TableItemChanged(Table oldValue, Table newValue)
        {
            RoutedPropertyChangedEventArgs<Table> evnt = new RoutedPropertyChangedEventArgs<Table>(oldValue, newValue);
            evnt.RoutedEvent = TableItemChangedEvent;
            RaiseEvent(evnt);
            if (newValue != null)
            {
                newValue.Columns.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Columns_CollectionChanged);
                newValue.AdditionalStyles.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AdditionalStyles_CollectionChanged);
            }
        }

        /// <summary>
        /// Any add, remove or reset in AdditionalStyles rebuilds the preview. An exception from
        /// Draw is caught and discarded, so it does not reach the code that changed the collection.
        /// </summary>
        void AdditionalStyles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Draw();
            }
            catch (Exception ex)
            {

            }
        }

        public static readonly RoutedEvent TableItemChangedEvent =
            EventManager.RegisterRoutedEvent("OnTableItemChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Table>), typeof(TableControl));

        public event RoutedPropertyChangedEventHandler<Table> OnTableItemChanged
        {
            add { AddHandler(TableItemChangedEvent, value); }
            remove { RemoveHandler(TableItemChangedEvent, value); }
        }

        private static void OnTableItemChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TableControl viewer = (TableControl)d;
            Table oldValue = (Table)e.OldValue;
            Table newValue = (Table)e.NewValue;
            viewer.TableItemChanged(oldValue, newValue);
        }


        /// <summary>
        /// No change callback fires for the default Table, so it gets a direct PropertyChanged
        /// subscription here. Later replacements are handled through the control's own routed
        /// event.
        /// </summary>
        public TableControl()
        {
            this.OnTableItemChanged += new RoutedPropertyChangedEventHandler<Table>(TableControl_OnTableItemChanged);
            this.TableItem.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TableItem_PropertyChanged);
        }

        void Columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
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
        /// Shared by the default table and every table assigned later, so any property change on
        /// the current table triggers a full redraw.
        /// </summary>
        void TableItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        /// Moves the PropertyChanged subscription from the outgoing table to the incoming one, so
        /// edits to a replaced table stop redrawing this control. A null on either side is skipped.
        /// </summary>
        void TableControl_OnTableItemChanged(object sender, RoutedPropertyChangedEventArgs<Table> e)
        {
            try
            {
                //Detach Old Table
                if (e.OldValue != null)
                {
                    ((BaseLabelItem)e.OldValue).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(TableItem_PropertyChanged);
                }

                //Listen to changes on new table
                if (e.NewValue != null)
                {
                    ((BaseLabelItem)e.NewValue).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TableItem_PropertyChanged);
                }

                Draw();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Discards all children and rebuilds the header row and cell grid from the current
        /// TableItem. FindResource throws when a template key is not found, and that exception
        /// surfaces in the calling event handler.
        /// </summary>
        private void Draw()
        {
            this.Children.Clear();

            string headerTemplateName = "tableHeaderItemDesignerTemplate";
            string columnTemplateName = "tableColumnItemDesignerTemplate";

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
                // A default ColumnDefinition is star-sized, so the columns share the available
                // width equally.
                gridTable.ColumnDefinitions.Add(new ColumnDefinition());
            }

            //Create Rows Properties
            for (int x = 0; x < this.TableItem.MaxItemsPerPage; x++)
            {
                // The designer fills every slot up to MaxItemsPerPage without looking at data, so
                // a value of 0 leaves only the header row.
                gridTable.RowDefinitions.Add(new RowDefinition());

                int cc = 0;
                foreach (ColumnItem col in this.TableItem.Columns)
                {

                    // The nickname and row style are set on the object Clone returns, while the
                    // header caption is still read from col.
                    ColumnItem c = (ColumnItem)col.Clone();


                    if(c.Template is TextItem)
                    {
                        TextItem ti = (TextItem)c.Template;
                        // Example: staticTextStart "Qty ", caption "Amount" and staticTextEnd "
                        // pcs" give the nickname "Qty Amount pcs" shown in the preview cell.
                        ti.NickName = ti.staticTextStart +  col.Header.Caption + ti.staticTextEnd;
                    }
                    else if(c.Template is CheckItem)
                    {
                        CheckItem ci = (CheckItem)c.Template;
                        ci.NickName = ci.staticTextStart + col.Header.Caption + ci.staticTextEnd;
                    }


                    // Looks up the style by row x and column position cc. cc counts columns in
                    // enumeration order, so it matches the grid column set on the cell below.
                    AdditionalRowStyle additionalStyle = this.TableItem.GetAddtionalStyle(x, cc);
                    UpdateCellStyle.Update(ref c, additionalStyle);

                    //Add to control
                    try
                    {
                        Border bdr = columnTemplate.LoadContent() as Border;

                        // The blank flag is checked after the style is applied. The cell still
                        // takes its grid position and carries the style, but has no item template.
                        if (additionalStyle.BlankCellEnabled==true)
                        {
                            c.Template = null;
                        }

                        bdr.DataContext = c;
                        gridTable.Children.Add(bdr);
                        Grid.SetColumn(bdr, cc);
                        Grid.SetRow(bdr, x);
                    }
                    catch (Exception xxxxx)
                    {
                        xxxxx.Message.ToString();
                    }

                    cc++;
                }
            }


            this.Children.Add(gridTable);
        }
    }
}
