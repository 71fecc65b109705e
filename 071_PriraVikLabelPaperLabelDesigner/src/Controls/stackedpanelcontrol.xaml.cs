/*
 * Edits an ordered list of StackedItem entries shown in the dgItems grid, using routed commands
 * for padding, delete, edit and clone, plus buttons that move entries up or down and add new ones.
 * The list lives in the StackedItems dependency property. Replacing it raises
 * OnStackedItemsChanged, which this control handles itself to rebind the grid, while changes
 * inside the same list rely on BindDataGrid or the collection's own notifications. Each edit opens
 * a modal EditItem dialog and writes its Item back only when DialogResult is true. DefaultFont
 * supplies the font handed to CopyFont for new text, check and barcode items.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for stackedPanelControl.xaml
    /// </summary>
    public partial class stackedPanelControl : UserControl
    {
        #region ComandBindings
        /// <summary>
        /// These fields are static, so one RoutedCommand object per action serves every instance;
        /// which control executes it depends on where the command is routed from.
        /// </summary>
        public static RoutedCommand Command_Padding = new RoutedCommand();
        public static RoutedCommand Command_Delete = new RoutedCommand();
        public static RoutedCommand Command_Edit = new RoutedCommand();
        public static RoutedCommand Command_Clone = new RoutedCommand();
        #endregion
        public stackedPanelControl()
        {
            InitializeComponent();
            // The grid is bound only in response to StackedItems being replaced. Each control
            // gets its own collection here, so the shared metadata default is never edited.
            OnStackedItemsChanged += new RoutedPropertyChangedEventHandler<ObservableCollection<StackedItem>>(stackedPanelControl_OnStackedItemsChanged);
            // This runs after the handler is attached, so the routed event from the change
            // callback reaches it and binds the grid to this collection. SetCurrentValue changes
            // the value without clearing any binding on the property.
            SetCurrentValue(StackedItemsProperty, new ObservableCollection<StackedItem>());
            // cboAdd's SelectedValue holds a Type, which cmdAdd_Click casts back and instantiates,
            // so TextItem is what gets created until the user picks another type.
            cboAdd.SelectedValue = typeof(PriraVik.Label.PaperLabel.TextItem);
        }



        /// <summary>
        /// This handles the control's own bubbling event; ancestors listening for
        /// OnStackedItemsChanged still receive it unless a handler marks it handled.
        /// </summary>
        void stackedPanelControl_OnStackedItemsChanged(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<StackedItem>> e)
        {
            BindDataGrid();
        }

        private void BindDataGrid()
        {
            // Clearing ItemsSource first makes the grid rebuild its rows even when the same
            // collection instance is assigned again, as after a delete or a move.
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = StackedItems;
        }

        private void Command_PaddingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Edits only the selected entry's Padding, not its Item, in a separate dialog.
        /// </summary>
        private void Command_PaddingExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if ((dgItems.SelectedItem != null) && (dgItems.SelectedItem is StackedItem))
                {
                    StackedItem item = (StackedItem)dgItems.SelectedItem;
                    PriraVik.Label.PaperLabelDesigner.Controls.EditItem editForm = new PriraVik.Label.PaperLabelDesigner.Controls.EditItem(false);
                    editForm.Item = item.Padding;
                    editForm.ShowDialog();
                    // DialogResult is a nullable bool: only an explicit true writes back, and both
                    // null and false keep the current Padding.
                    if (editForm.DialogResult.HasValue)
                    {
                        if (editForm.DialogResult.Value)
                        {
                            // The dialog's Item accepts any object, so it is cast back to Padding
                            // here.
                            item.Padding = (Padding)editForm.Item;
                        }
                    }
                }
            }
            catch (Exception ex) { }
        }

        private void Command_DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Removes the selected entry by reference, then reassigns the grid's source.
        /// </summary>
        private void Command_DeleteExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if ((dgItems.SelectedItem != null) && (dgItems.SelectedItem is StackedItem))
                {
                    StackedItem item = (StackedItem)dgItems.SelectedItem;
                    StackedItems.Remove(item);
                    BindDataGrid();
                }
            }
            catch (Exception ex) { }
        }

        private void Command_EditCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Unlike the padding and delete commands, edit and clone have no try/catch, so an
        /// exception from the dialog propagates to whatever executed the command.
        /// </summary>
        private void Command_EditExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if ((dgItems.SelectedItem != null) && (dgItems.SelectedItem is StackedItem))
            {
                StackedItem yourItem = (StackedItem)dgItems.SelectedItem;
                EditItem editForm = new EditItem(false);
                editForm.Item = yourItem.Item;
                editForm.ShowDialog();
                if (editForm.DialogResult.HasValue)
                {
                    if (editForm.DialogResult.Value)
                    {
                        // Replaces only the wrapped Item on the same StackedItem, so the entry
                        // keeps its position in StackedItems.
                        yourItem.Item = editForm.Item;
                    }
                }
            }
        }

        private void Command_CloneCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The clone is appended before the dialog opens, so cancelling still leaves the unedited
        /// copy at the end of the list.
        /// </summary>
        private void Command_CloneExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if ((dgItems.SelectedItem != null) && (dgItems.SelectedItem is StackedItem))
            {
                StackedItem oldItem = (StackedItem)dgItems.SelectedItem;
                StackedItem newItem = (StackedItem)oldItem.Clone();
                StackedItems.Add(newItem);
                EditItem editForm = new EditItem(false);
                editForm.Item = newItem.Item;
                editForm.ShowDialog();
                if (editForm.DialogResult.HasValue)
                {
                    if (editForm.DialogResult.Value)
                    {
                        newItem.Item = editForm.Item;
                    }
                }
            }
        }

        /// <summary>
        /// The metadata default is one shared instance, so each control sets its own collection
        /// in the constructor until it is given other StackedItems.
        /// </summary>
        public static DependencyProperty StackedItemsProperty = DependencyProperty.Register("StackedItems", typeof(ObservableCollection<StackedItem>), typeof(stackedPanelControl), new PropertyMetadata(new ObservableCollection<StackedItem>(), new PropertyChangedCallback(OnStackedItemsChangedInvalidated)));
        public ObservableCollection<StackedItem> StackedItems
        {
            get { return (ObservableCollection<StackedItem>)GetValue(StackedItemsProperty); }
            set { SetValue(StackedItemsProperty, value); }
        }
        public static readonly RoutedEvent StackedItemsChangedEvent = EventManager.RegisterRoutedEvent("OnStackedItemsChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<StackedItem>>), typeof(stackedPanelControl));
        /// <summary>
        /// Overriding without calling the base stops the routed event, and with it this control's
        /// own grid rebind, as well as any parent handlers.
        /// </summary>
        protected virtual void StackedItemsChanged(ObservableCollection<StackedItem> oldValue, ObservableCollection<StackedItem> newValue)
        {
            RoutedPropertyChangedEventArgs<ObservableCollection<StackedItem>> newEvent = new RoutedPropertyChangedEventArgs<ObservableCollection<StackedItem>>(oldValue, newValue);
            newEvent.RoutedEvent = StackedItemsChangedEvent;
            RaiseEvent(newEvent);
        }
        public event RoutedPropertyChangedEventHandler<ObservableCollection<StackedItem>> OnStackedItemsChanged
        {
            add { AddHandler(StackedItemsChangedEvent, value); }
            remove { RemoveHandler(StackedItemsChangedEvent, value); }
        }
        /// <summary>
        /// WPF calls this only when StackedItems is set to a different collection; adding, removing
        /// or moving items in the same collection never passes through here.
        /// </summary>
        private static void OnStackedItemsChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            stackedPanelControl ctrl = (stackedPanelControl)d;
            ObservableCollection<StackedItem> oldValue = (ObservableCollection<StackedItem>)e.OldValue;
            ObservableCollection<StackedItem> newValue = (ObservableCollection<StackedItem>)e.NewValue;
            ctrl.StackedItemsChanged(oldValue, newValue);
        }

        /// <summary>
        /// Until DefaultFont is set, every instance reads the same default Fontz object.
        /// </summary>
        public static DependencyProperty DefaultFontProperty = DependencyProperty.Register("DefaultFont", typeof(Fontz), typeof(stackedPanelControl), new PropertyMetadata(new Fontz(), new PropertyChangedCallback(OnDefaultFontChangedInvalidated)));
        public Fontz DefaultFont
        {
            // When the stored value is null, a fresh Fontz is returned but not stored, so
            // cmdAdd_Click always has a font to copy, and each such read yields a new object.
            get { return ((GetValue(DefaultFontProperty) as Fontz) != null) ? (Fontz)GetValue(DefaultFontProperty) : (new Fontz()); }
            set { SetValue(DefaultFontProperty, value); }
        }
        public static readonly RoutedEvent DefaultFontChangedEvent = EventManager.RegisterRoutedEvent("OnDefaultFontChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Fontz>), typeof(stackedPanelControl));
        protected virtual void DefaultFontChanged(Fontz oldValue, Fontz newValue)
        {
            RoutedPropertyChangedEventArgs<Fontz> newEvent = new RoutedPropertyChangedEventArgs<Fontz>(oldValue, newValue);
            newEvent.RoutedEvent = DefaultFontChangedEvent;
            RaiseEvent(newEvent);
        }
        public event RoutedPropertyChangedEventHandler<Fontz> OnDefaultFontChanged
        {
            add { AddHandler(DefaultFontChangedEvent, value); }
            remove { RemoveHandler(DefaultFontChangedEvent, value); }
        }
        private static void OnDefaultFontChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            stackedPanelControl ctrl = (stackedPanelControl)d;
            Fontz oldValue = (Fontz)e.OldValue;
            Fontz newValue = (Fontz)e.NewValue;
            ctrl.DefaultFontChanged(oldValue, newValue);
        }

        /// <summary>
        /// Moves the selected entry one place earlier. For example, with A, B, C and C selected,
        /// the index goes from 2 to 1, and C is removed and reinserted at 1, giving A, C, B. At
        /// index 0 nothing moves, but the grid is still rebound and the entry reselected.
        /// </summary>
        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem != null)
            {
                StackedItem item = dgItems.SelectedItem as StackedItem;
                int index = StackedItems.IndexOf(item);
                if (index != 0)
                {
                    index--;
                    StackedItems.Remove(item);
                    StackedItems.Insert(index, item);
                }
                // Rebinding through a null ItemsSource drops the grid's selection, which is why
                // the entry is selected again right after.
                BindDataGrid();
                dgItems.SelectedItem = item;
            }
        }

        /// <summary>
        /// This mirrors cmdUp_Click, and the entry at index Count - 1 stays put. For example, with
        /// A selected in A, B, C, the list becomes B, A, C.
        /// </summary>
        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem != null)
            {
                StackedItem item = dgItems.SelectedItem as StackedItem;
                int index = StackedItems.IndexOf(item);
                if (index != StackedItems.Count - 1)
                {
                    index++;
                    StackedItems.Remove(item);
                    StackedItems.Insert(index, item);
                }
                BindDataGrid();
                dgItems.SelectedItem = item;
            }
        }

        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // With nothing chosen in cboAdd the method returns at once. Otherwise
            // Activator.CreateInstance needs the chosen Type to have a public parameterless
            // constructor.
            Type type = (Type)cboAdd.SelectedValue;
            if (type == null) return;

            object newItem = Activator.CreateInstance(type);
            if (newItem is BaseLabelItem)
            {
                ((BaseLabelItem)newItem).isPositionUsed = false;
                ((BaseLabelItem)newItem).isRotationUsed = false;
            }
            // Only text, check and barcode items are passed to DesignerViewModel.CopyFont with
            // DefaultFont and their own font object; all other types keep whatever font state
            // their constructor gives them.
            if (newItem is TextItem) { ViewModels.DesignerViewModel.CopyFont(DefaultFont, ((TextItem)newItem).font); }
            else if (newItem is CheckItem) { ViewModels.DesignerViewModel.CopyFont(DefaultFont, ((CheckItem)newItem).font); }
            else if (newItem is Barcode) { ViewModels.DesignerViewModel.CopyFont(DefaultFont, ((Barcode)newItem).font); }
            // Unlike Clone, the new item joins StackedItems only after the dialog returns true, so
            // cancelling leaves the list unchanged.
            PriraVik.Label.PaperLabelDesigner.Controls.EditItem editForm = new PriraVik.Label.PaperLabelDesigner.Controls.EditItem(true);
            editForm.Item = newItem;
            editForm.ShowDialog();
            if (editForm.DialogResult.HasValue)
            {
                if (editForm.DialogResult.Value)
                {
                    // Each accepted item gets a fresh StackedItem wrapper. The grid, bound to this
                    // ObservableCollection, shows it through the collection's change notification
                    // without calling BindDataGrid.
                    StackedItem newStackedItem = new StackedItem();
                    newStackedItem.Item = editForm.Item;
                    StackedItems.Add(newStackedItem);
                }
            }
        }
    }
}
