/*
 * Exposes two bindable properties, SelectedLabelItem and DesignerLabelItems, and turns each change
 * of either into a bubbling routed event. Each property's static change callback casts the sender
 * back to the control and calls a protected virtual method. That method wraps the old and new
 * values in RoutedPropertyChangedEventArgs and raises the event, which parent elements can handle
 * through the CLR event wrappers or AddHandler. Neither ObservableCollection nor object overrides
 * Equals, so a callback runs only when a different instance is stored, not when items inside a
 * collection change.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabelDesigner.ViewModels;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for SelectLabelControl.xaml
    /// </summary>
    public partial class SelectLabelControl : UserControl
    {
        public SelectLabelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is one bare object instance shared by every control, not null, so assigning
        /// null the first time still counts as a change and raises the event with that instance as
        /// the old value.
        /// </summary>
        public static DependencyProperty SelectedLabelItemProperty = DependencyProperty.Register("SelectedLabelItem", typeof(object), typeof(SelectLabelControl), new PropertyMetadata(new object(), new PropertyChangedCallback(OnSelectedLabelItemChangedInvalidated)));
        public object SelectedLabelItem
        {
            get { return (object)GetValue(SelectedLabelItemProperty); }
            set { SetValue(SelectedLabelItemProperty, value); }
        }
        /// <summary>
        /// Registered under the name OnSelectedLabelItemChanged, matching the CLR event below, and
        /// it bubbles from this control up through its ancestors.
        /// </summary>
        public static readonly RoutedEvent SelectedLabelItemChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedLabelItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<System.Object>), typeof(SelectLabelControl));
        /// <summary>
        /// An override that does not call the base keeps the routed event from being raised, so
        /// parent handlers never hear about the new selection.
        /// </summary>
        protected virtual void SelectedLabelItemChanged(object oldValue, object newValue)
        {
            RoutedPropertyChangedEventArgs<object> newEvent = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue);
            newEvent.RoutedEvent = SelectedLabelItemChangedEvent;
            RaiseEvent(newEvent);
        }
        public event RoutedPropertyChangedEventHandler<System.Object> OnSelectedLabelItemChanged
        {
            add { AddHandler(SelectedLabelItemChangedEvent, value); }
            remove { RemoveHandler(SelectedLabelItemChangedEvent, value); }
        }
        /// <summary>
        /// The callback is static because property metadata holds no instance. d is the control
        /// whose value changed, so it is cast back to reach the instance method.
        /// </summary>
        private static void OnSelectedLabelItemChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SelectLabelControl ctrl = (SelectLabelControl)d;
            object oldValue = (object)e.OldValue;
            object newValue = (object)e.NewValue;
            ctrl.SelectedLabelItemChanged(oldValue, newValue);
        }

        /// <summary>
        /// Follows the same pattern as SelectedLabelItem, typed as an ObservableCollection of
        /// LabelItemViewModel with a new empty collection as the default.
        /// </summary>
        public static DependencyProperty DesignerLabelItemsProperty = DependencyProperty.Register("DesignerLabelItems", typeof(ObservableCollection<LabelItemViewModel>), typeof(SelectLabelControl), new PropertyMetadata(new ObservableCollection<LabelItemViewModel>(), new PropertyChangedCallback(OnDesignerLabelItemsChangedInvalidated)));
        public ObservableCollection<LabelItemViewModel> DesignerLabelItems
        {
            get { return (ObservableCollection<LabelItemViewModel>)GetValue(DesignerLabelItemsProperty); }
            set { SetValue(DesignerLabelItemsProperty, value); }
        }
        public static readonly RoutedEvent DesignerLabelItemsChangedEvent = EventManager.RegisterRoutedEvent("OnDesignerLabelItemsChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<LabelItemViewModel>>), typeof(SelectLabelControl));
        protected virtual void DesignerLabelItemsChanged(ObservableCollection<LabelItemViewModel> oldValue, ObservableCollection<LabelItemViewModel> newValue)
        {
            RoutedPropertyChangedEventArgs<ObservableCollection<LabelItemViewModel>> newEvent = new RoutedPropertyChangedEventArgs<ObservableCollection<LabelItemViewModel>>(oldValue, newValue);
            newEvent.RoutedEvent = DesignerLabelItemsChangedEvent;
            RaiseEvent(newEvent);
        }
        public event RoutedPropertyChangedEventHandler<ObservableCollection<LabelItemViewModel>> OnDesignerLabelItemsChanged
        {
            add { AddHandler(DesignerLabelItemsChangedEvent, value); }
            remove { RemoveHandler(DesignerLabelItemsChangedEvent, value); }
        }
        private static void OnDesignerLabelItemsChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SelectLabelControl ctrl = (SelectLabelControl)d;
            ObservableCollection<LabelItemViewModel> oldValue = (ObservableCollection<LabelItemViewModel>)e.OldValue;
            ObservableCollection<LabelItemViewModel> newValue = (ObservableCollection<LabelItemViewModel>)e.NewValue;
            // The newly set collection is subscribed to the static handler below before the routed
            // event is raised. Because the handler is static, the subscription holds no reference
            // to this control.
            newValue.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(newValue_CollectionChanged);
            ctrl.DesignerLabelItemsChanged(oldValue, newValue);
        }
        static void newValue_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }
    }
}
