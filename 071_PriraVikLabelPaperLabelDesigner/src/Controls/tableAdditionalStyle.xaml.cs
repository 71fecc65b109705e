/*
 * Edits a list of AdditionalRowStyle entries shown in dgItems. An Add button creates a style
 * through the EditItem dialog, and the Delete and Edit commands act on the selected entry. The
 * list is rebound from StyleItems whenever that property is replaced, through the control's own
 * OnStyleItemsChanged routed event, and after each add or delete made here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Windows.Input;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public partial class tableAdditionalStyle : UserControl
    {
        /// <summary>
        /// Routed commands shared by all instances. Their CanExecute handlers always report true,
        /// and execution does nothing unless an AdditionalRowStyle is selected.
        /// </summary>
        public static RoutedCommand Command_Delete = new RoutedCommand();
        public static RoutedCommand Command_Edit = new RoutedCommand();

        public tableAdditionalStyle()
        {
            InitializeComponent();
            // The handler is attached before a fresh collection is set. The change callback raised
            // by that assignment therefore already binds the list.
            this.OnStyleItemsChanged += new RoutedPropertyChangedEventHandler<ObservableCollection<AdditionalRowStyle>>(tableAdditionalStyle_OnStyleItemsChanged);
            SetValue(StyleItemsProperty, new ObservableCollection<AdditionalRowStyle>());
        }

        private void tableAdditionalStyle_OnStyleItemsChanged(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<AdditionalRowStyle>> e)
        {
            BindDataGrid();
        }

        private void BindDataGrid()
        {
            // Clearing ItemsSource first makes the list rebuild even when the same collection
            // instance is assigned again, as after an add or delete.
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = this.StyleItems;
        }

        #region Dependency Properties
        /// <summary>
        /// The metadata default is one shared instance, so each tableAdditionalStyle sets its own
        /// collection in the constructor until it is given other StyleItems.
        /// </summary>
        public static DependencyProperty StyleItemsProperty =
            DependencyProperty.Register("StyleItems", typeof(ObservableCollection<AdditionalRowStyle>), typeof(tableAdditionalStyle),
            new PropertyMetadata(new ObservableCollection<AdditionalRowStyle>(), new PropertyChangedCallback(OnStyleItemsChangedInvalidated)));

        public ObservableCollection<AdditionalRowStyle> StyleItems
        {
            get { return (ObservableCollection<AdditionalRowStyle>)GetValue(StyleItemsProperty); }
            set { SetValue(StyleItemsProperty, value); }
        }

        protected virtual void StyleItemsChanged(ObservableCollection<AdditionalRowStyle> oldValue, ObservableCollection<AdditionalRowStyle> newValue)
        {
            RoutedPropertyChangedEventArgs<ObservableCollection<AdditionalRowStyle>> evnt = new RoutedPropertyChangedEventArgs<ObservableCollection<AdditionalRowStyle>>(oldValue, newValue);
            evnt.RoutedEvent = StyleItemsChangedEvent;
            RaiseEvent(evnt);
        }
        public static readonly RoutedEvent StyleItemsChangedEvent =
            EventManager.RegisterRoutedEvent("OnStyleItemsChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<AdditionalRowStyle>>), typeof(tableAdditionalStyle));
        public event RoutedPropertyChangedEventHandler<ObservableCollection<AdditionalRowStyle>> OnStyleItemsChanged
        {
            add { AddHandler(StyleItemsChangedEvent, value); }
            remove { RemoveHandler(StyleItemsChangedEvent, value); }
        }
        private static void OnStyleItemsChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            tableAdditionalStyle viewer = (tableAdditionalStyle)d;
            ObservableCollection<AdditionalRowStyle> oldValue = (ObservableCollection<AdditionalRowStyle>)e.OldValue;
            ObservableCollection<AdditionalRowStyle> newValue = (ObservableCollection<AdditionalRowStyle>)e.NewValue;
            viewer.StyleItemsChanged(oldValue, newValue);
        }
        #endregion

        private void Command_DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Removes the selected style from StyleItems and rebinds the list. Exceptions during
        /// removal are caught and discarded.
        /// </summary>
        private void Command_DeleteExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (dgItems.SelectedItem!=null && dgItems.SelectedItem is AdditionalRowStyle)
                {
                    AdditionalRowStyle item = (AdditionalRowStyle)dgItems.SelectedItem;
                    StyleItems.Remove(item);
                    BindDataGrid();
                }
            }
            catch (Exception)
            {
            }
        }

        private void Command_EditCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Opens the editor modally on the selected style itself. editor.Item is read back only
        /// when DialogResult is true; false or no result skips it.
        /// </summary>
        private void Command_EditExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (dgItems.SelectedItem!=null && dgItems.SelectedItem is AdditionalRowStyle)
            {
                AdditionalRowStyle item = (AdditionalRowStyle)dgItems.SelectedItem;

                EditItem editor = new EditItem(false);
                editor.Item = item;
                editor.ShowDialog();
                if (editor.DialogResult.HasValue)
                {
                    if (editor.DialogResult.Value)
                    {
                        item = (AdditionalRowStyle)editor.Item;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a style, shows it in the editor, and adds that same instance to StyleItems only
        /// when the dialog returns true. On cancel or close it is dropped.
        /// </summary>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            AdditionalRowStyle item = new AdditionalRowStyle();
            EditItem editor = new EditItem(true);
            editor.Item = item;
            editor.ShowDialog();
            if (editor.DialogResult.HasValue)
            {
                if (editor.DialogResult.Value)
                {
                    StyleItems.Add(item);
                    BindDataGrid();
                }
            }
            item = null;
        }
    }
}
