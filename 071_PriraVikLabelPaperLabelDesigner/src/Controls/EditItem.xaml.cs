using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for EditItem.xaml
    /// </summary>
    public partial class EditItem : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Item Property exposed on XAML Instances
        /// </summary>
        public static DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(EditItem), new PropertyMetadata(new object(), OnItemChangedInvalidated));

         // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent ItemChangedEvent = EventManager.RegisterRoutedEvent("OnItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(EditItem));

        /// <summary>
        /// Hidden rather than Collapsed keeps the Cancel button's space, so Close stays in the same
        /// place whether or not cancelling is allowed.
        /// </summary>
        public EditItem(bool CancelAllowed=false)
        {
            this.InitializeComponent();
            // Item changes reach ctrlEdit only through this routed event handler. The metadata
            // default never raises a change, so the host stays empty until Item is set.
            this.OnItemChanged += new RoutedPropertyChangedEventHandler<object>(OnItemChangedHandler);
            if (CancelAllowed)
                cmdCancel.Visibility = Visibility.Visible;
            else
                cmdCancel.Visibility = Visibility.Hidden;
        }
        private void OnItemChangedHandler(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Any object may be hosted here. A UIElement is shown as is, and other values are
            // shown through the content's templates or text.
            this.ctrlEdit.Content = e.NewValue;
        }



        /// <summary>
        /// Gets or sets the Item property.  This dependency property 
        /// indicates Item.
        /// </summary>
        public object Item
        {
            get { return (object)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }
        /// <summary>
        /// Provides derived classes an opportunity to handle changes to the Item property.
        /// </summary>
        protected virtual void ItemChanged(object oldValue, object newValue)
        {
            // Raise a CLR event to notify folks external to the control that a property changed
            // on it.
            RoutedPropertyChangedEventArgs<object> routedPropertyChangedEventArgs =
                new RoutedPropertyChangedEventArgs<object>(oldValue, newValue);
            // RaiseEvent rejects args that have no RoutedEvent, so this must be set before
            // raising.
            routedPropertyChangedEventArgs.RoutedEvent = EditItem.ItemChangedEvent;
            this.RaiseEvent(routedPropertyChangedEventArgs);
        }

        /// <summary>
        /// Exposing CLR Event wrapper for ItemChanged event....
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> OnItemChanged
        {
            add { AddHandler(ItemChangedEvent, value); }
            remove { RemoveHandler(ItemChangedEvent, value); }
        }



        /// <summary>
        /// Static event handler registered via property metadata. 
        /// Forwards static event to instance for handling.
        /// </summary>
        private static void OnItemChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Cast the DependencyObject to the right type and pass the ball onto the instance.
            EditItem control = (EditItem)d;
            object oldValue = (object)e.OldValue;
			object newValue = (object)e.NewValue;
			// WPF calls this only when the value really changes, so assigning the same object
			// again does not refresh ctrlEdit.
			control.ItemChanged(oldValue, newValue);
        }

		

		private void cmdCancel_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the window, and it is only valid when the window was
			// opened with ShowDialog.
			this.DialogResult = false;
		}

		private void cmdClose_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyname)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
		}
		#endregion
	}
}
