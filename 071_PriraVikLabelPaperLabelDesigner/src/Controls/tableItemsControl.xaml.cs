/*
 * A user control for building the ordered list of table columns (ColumnItem) shown in a data grid.
 * The ColumnItems dependency property feeds the grid. Replacing its collection instance raises a
 * bubbling routed event, which the control handles itself by rebinding the grid. Commands and
 * buttons for adding, editing, cloning, deleting and moving columns change that collection in
 * place. Those in-place changes do not raise the event, so deleting and moving rebind explicitly.
 * New columns take their fonts from DefaultFont. UpdateCellStyle separately copies the enabled
 * overrides of an AdditionalRowStyle onto one column.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PriraVik.Label.PaperLabel;
using System.Printing;
using PriraVik.Label.PaperLabel.Evaluation;
using PriraVik.Label.PaperLabel.IO;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for tableItemsControl.xaml
    /// </summary>
    public partial class tableItemsControl : UserControl
    {
        /// <summary>
        /// The handler is attached before SetCurrentValue, so putting in the fresh collection
        /// already raises the event and binds the grid. The fresh instance also stops this control
        /// from using the metadata default collection, which is a single object shared by every
        /// instance.
        /// </summary>
        public tableItemsControl()
        {
            InitializeComponent();
            this.OnColumnItemsChanged += new RoutedPropertyChangedEventHandler<ObservableCollection<ColumnItem>>(tableItemsControl_OnColumnItemsChanged);
            this.SetCurrentValue(ColumnItemsProperty, new ObservableCollection<ColumnItem>());
       
            // cboAdd's values are Types. cmdAdd_Click creates an instance of whichever type is
            // selected, so TextItem is the choice offered first.
            cboAdd.SelectedValue = typeof(TextItem);
        }

        void tableItemsControl_OnColumnItemsChanged(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<ColumnItem>> e)
        {
            BindDataGrid();
        }

        /// <summary>
        /// Clearing ItemsSource first makes the grid rebuild its rows even when the same collection
        /// instance is assigned again. It also drops the current selection.
        /// </summary>
        private void BindDataGrid()
        {
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = this.ColumnItems;
        }
        public static RoutedCommand Command_Delete = new RoutedCommand();
        /// <summary>
        /// CanExecute is always true. Each Execute handler checks for itself that a ColumnItem is
        /// selected.
        /// </summary>
        private void Command_DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Removes the selected column from the collection and rebinds. Any exception is caught and
        /// ignored, so the grid is left as it was.
        /// </summary>
        private void Command_DeleteExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (dgItems.SelectedItem != null && dgItems.SelectedItem is ColumnItem)
                {
                    ColumnItem col = (ColumnItem)dgItems.SelectedItem;
                    this.ColumnItems.Remove(col);
                    BindDataGrid();
                }
            }
            catch (Exception ex)
            {  
            }
        }

        public static RoutedCommand Command_Edit = new RoutedCommand();
        private void Command_EditCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// EditItem is given the selected column object itself. The collection is not changed here,
        /// and assigning col after a true result only updates the local variable.
        /// </summary>
        private void Command_EditExecute(object sender, ExecutedRoutedEventArgs e)
        {
        
                if (dgItems.SelectedItem != null && dgItems.SelectedItem is ColumnItem)
                {
                    ColumnItem col = (ColumnItem)dgItems.SelectedItem;
                    EditItem ei = new EditItem(false);
                    ei.Item = col;
                    ei.ShowDialog();

                    if (ei.DialogResult.HasValue)
                        if (ei.DialogResult.Value)
                        {
                            col = (ColumnItem)ei.Item;
                        }

                }

            
        }

        public static RoutedCommand Command_Clone = new RoutedCommand();
        private void Command_CloneCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The dialog works on a Clone of the selected column, so cancelling leaves the original as
        /// it was. A true result appends the dialog's item at the end of the list, not next to the
        /// original.
        /// </summary>
        private void Command_CloneExecute(object sender, ExecutedRoutedEventArgs e)
        {

            if (dgItems.SelectedItem != null && dgItems.SelectedItem is ColumnItem)
            {
                ColumnItem col = (ColumnItem)((ColumnItem)dgItems.SelectedItem).Clone();
                EditItem ei = new EditItem(false);
                ei.Item = col;
                ei.ShowDialog();

                if (ei.DialogResult.HasValue)
                    if (ei.DialogResult.Value)
                    {
                        this.ColumnItems.Add((ColumnItem)ei.Item);
                        col = (ColumnItem)ei.Item;
                    }

            }


        }
        
        /// <summary>
        /// Only assigning a new collection instance fires the change callback. Adding, removing or
        /// reordering items inside it does not.
        /// </summary>
        public ObservableCollection<ColumnItem> ColumnItems
        {
            get { return (ObservableCollection<ColumnItem>)GetValue(ColumnItemsProperty); }
            set { SetValue(ColumnItemsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ColumnItems.  This enables animation, styling, binding, etc...
        public static DependencyProperty ColumnItemsProperty =
            DependencyProperty.Register("ColumnItems", typeof(ObservableCollection<ColumnItem>), typeof(tableItemsControl), new PropertyMetadata(new ObservableCollection<ColumnItem>(), new PropertyChangedCallback(OnColumnItemsChangedInvalidated)));


        // Define a routed event
        public static readonly RoutedEvent ColumnItemsChangedEvent = EventManager.RegisterRoutedEvent("OnColumnItemsChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<ColumnItem>>), typeof(tableItemsControl));
        // Provide CLR accessors for assigning an event handler.
        // This is recommended but not required. You could also provide an 
        // event handler category, which is more like an XML namespace.
        protected virtual void ColumnItemsChanged(ObservableCollection<ColumnItem> oldValue, ObservableCollection<ColumnItem> newValue)
        {
            // Wraps the old and new collections in routed-event args, which bubble up from this
            // control to any OnColumnItemsChanged handlers.
            RoutedPropertyChangedEventArgs<ObservableCollection<ColumnItem>> args = new RoutedPropertyChangedEventArgs<ObservableCollection<ColumnItem>>(oldValue, newValue);
            args.RoutedEvent = tableItemsControl.ColumnItemsChangedEvent;
            RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<ObservableCollection<ColumnItem>> OnColumnItemsChanged
        {
            add { AddHandler(ColumnItemsChangedEvent, value); }
            remove { RemoveHandler(ColumnItemsChangedEvent, value); }
        }

        /// <summary>
        /// WPF calls this static callback whenever the ColumnItems value changes. It hands the
        /// values on to the virtual instance method, which a derived class can override.
        /// </summary>
        private static void OnColumnItemsChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            tableItemsControl self = (tableItemsControl)d;
            ObservableCollection<ColumnItem> oldValue = (ObservableCollection<ColumnItem>)e.OldValue;
            ObservableCollection<ColumnItem> newValue = (ObservableCollection<ColumnItem>)e.NewValue;
            self.ColumnItemsChanged(oldValue, newValue);
        }

        /// <summary>
        /// Falls back to a new Fontz when the stored value is null, so cmdAdd_Click never reads
        /// null. The fallback is not stored, so each such read returns a different object.
        /// </summary>
        public Fontz DefaultFont
        {
            get {
                if (GetValue(DefaultFontProperty) != null)
                    return (Fontz)GetValue(DefaultFontProperty);
                else
                    return new Fontz();
            }
            set { SetValue(DefaultFontProperty, value); }
        }

        // Using a DependencyProperty as the backing store for DefaultFont.  This enables animation, styling, binding, etc...
        public static DependencyProperty DefaultFontProperty =
            DependencyProperty.Register("DefaultFont", typeof(Fontz), typeof(tableItemsControl), new PropertyMetadata(new Fontz(), new PropertyChangedCallback(OnDefaultFontChangedInvalidated)));


        // Define a routed event
        public static readonly RoutedEvent DefaultFontChangedEvent = EventManager.RegisterRoutedEvent("OnDefaultFontChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Fontz>), typeof(tableItemsControl));
        // Provide CLR accessors for assigning an event handler.
        // This is recommended but not required. You could also provide an 
        // event handler category, which is more like an XML namespace.
        protected virtual void DefaultFontChanged(Fontz oldValue, Fontz newValue)
        {
            RoutedPropertyChangedEventArgs<Fontz> args = new RoutedPropertyChangedEventArgs<Fontz>(oldValue, newValue);
            args.RoutedEvent = tableItemsControl.DefaultFontChangedEvent;
            RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<Fontz> OnDefaultFontChanged
        {
            add { AddHandler(DefaultFontChangedEvent, value); }
            remove { RemoveHandler(DefaultFontChangedEvent, value); }
        }

        /// <summary>
        /// Same pattern as the ColumnItems callback: it forwards the change to DefaultFontChanged,
        /// which raises OnDefaultFontChanged. This control attaches no handler of its own to that
        /// event.
        /// </summary>
        private static void OnDefaultFontChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            tableItemsControl self = (tableItemsControl)d;
            Fontz oldValue = (Fontz)e.OldValue;
            Fontz newValue = (Fontz)e.NewValue;
            self.DefaultFontChanged(oldValue, newValue);
        }

        /// <summary>
        /// Moves the selected column one place toward the start. For example, a column at index 2
        /// is removed and reinserted at index 1, while a column at index 0 stays where it is.
        /// Because rebinding clears the selection, the moved column is selected again afterwards.
        /// </summary>
        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem != null)
            {
                ColumnItem col = dgItems.SelectedItem as ColumnItem;
                int index = ColumnItems.IndexOf(col);
                if (index != 0)
                {
                    index--;
                    this.ColumnItems.Remove(col);
                    this.ColumnItems.Insert(index, col);

                }
                BindDataGrid();
                dgItems.SelectedItem = col;
            }
        }

        /// <summary>
        /// Count - 1 is the last row. For example, with [a,b,c] and b selected, index becomes 2;
        /// removing b gives [a,c], and inserting at 2 gives [a,c,b].
        /// </summary>
        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem != null)
            {
                ColumnItem col = dgItems.SelectedItem as ColumnItem;
                int index = ColumnItems.IndexOf(col);
                if (index != this.ColumnItems.Count -1)
                {
                    index++;
                    this.ColumnItems.Remove(col);
                    this.ColumnItems.Insert(index, col);

                }
                BindDataGrid();
                dgItems.SelectedItem = col;
            }
        }

        /// <summary>
        /// Builds a new column around an instance of the type chosen in cboAdd and adds it only
        /// when EditItem returns true. Cancelling leaves ColumnItems unchanged.
        /// </summary>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // Activator.CreateInstance needs the selected Type to have a public parameterless
            // constructor.
            object newItem = Activator.CreateInstance((Type)cboAdd.SelectedValue);

            //Set some defaults.
            if (newItem is BaseLabelItem)
            {
                ((BaseLabelItem)newItem).isPositionUsed = false;
                ((BaseLabelItem)newItem).isRotationUsed = false;
            }
            // Each new item's own font takes DefaultFont's values, so the handlers the item hooked
            // to it stay in place. The header below gets its own Clone of DefaultFont.
            if (newItem is TextItem)
                ViewModels.DesignerViewModel.CopyFont(this.DefaultFont, ((TextItem)newItem).font);
            else if (newItem is CheckItem)
                ViewModels.DesignerViewModel.CopyFont(this.DefaultFont, ((CheckItem)newItem).font);
            else if (newItem is Barcode)
                ViewModels.DesignerViewModel.CopyFont(this.DefaultFont, ((Barcode)newItem).font);

            ColumnItem col = new ColumnItem();
            col.Template = newItem;
            col.Header.Font = (Fontz)this.DefaultFont.Clone();
            EditItem ei = new EditItem(true);
            ei.Item = col;
            ei.ShowDialog();

            if (ei.DialogResult.HasValue)
                if (ei.DialogResult.Value)
                {
                    // The column is appended to the end. The grid shows it without a rebind
                    // because its ItemsSource is this ObservableCollection.
                    this.ColumnItems.Add((ColumnItem)ei.Item);
                }
            col = null;
            newItem = null;
        }
    }

    /// <summary>
    /// Copies onto a single column only the parts of an AdditionalRowStyle whose override flag is
    /// set. Everything else on the column is left as it was.
    /// </summary>
    public static class UpdateCellStyle
    {
        public static void Update(ref ColumnItem o, AdditionalRowStyle style)
        {
            if (style.AlignmentOverrideEnabled)
                o.HorizontalAlignment = style.Alignment;
            if (style.BorderOverrideEnabled)
                o.Border = (Borders)style.Border.Clone();
            if (style.ColorOverrideEnabled)
            {
                // One clone of the style's colour is given both to the cell and, for BaseLabelItem
                // templates, to the template's background, so those two share it.
                o.CellBackground = (Colour)style.CellBackground.Clone();
                if (o.Template is BaseLabelItem)
                    ((BaseLabelItem)o.Template).Colors.Background = o.CellBackground;
            }
            if (style.FontOverrideEnabled)
            {
                // The font values are copied into the template's existing font object. Templates
                // other than TextItem, CheckItem and Barcode get no font change.
                if (o.Template is TextItem)
                    ViewModels.DesignerViewModel.CopyFont(style.Font, ((TextItem)o.Template).font);
                else if (o.Template is CheckItem)
                    ViewModels.DesignerViewModel.CopyFont(style.Font, ((CheckItem)o.Template).font);
                else if (o.Template is Barcode)
                    ViewModels.DesignerViewModel.CopyFont(style.Font, ((Barcode)o.Template).font);
            }
            

        }

    }


}
