/*
 * Extends the toolkit child window with a string SelectedElement dependency property and turns
 * each change of its value into a bubbling routed event. The static change callback casts the
 * sender back to this class and calls the virtual SelectedElementChanged, which packs the old and
 * new strings into RoutedPropertyChangedEventArgs and raises them. The OnSelectedElementChanged
 * CLR event only forwards to AddHandler and RemoveHandler for that routed event. The constructor
 * subscribes a handler of its own, which currently does nothing.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.ViewModels;
using System.Windows;

namespace PriraVik.Desktop.Client.Views
{
    public class CustomChildWindow : Xceed.Wpf.Toolkit.ChildWindow
    {
        #region Constructor
        public CustomChildWindow()
        {
            OnSelectedElementChanged += new RoutedPropertyChangedEventHandler<string>(CustomChildWindow_OnSelectedElementChanged);
        }
        #endregion [Constructor]

        private void CustomChildWindow_OnSelectedElementChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {

        }

        /// <summary>
        /// The default is null, and the callback fires only when the effective value changes, so
        /// assigning the same string twice raises a single event.
        /// </summary>
        public static DependencyProperty SelectedElementProperty = DependencyProperty.Register("SelectedElement",
                                                                                                typeof(string),
                                                                                                 typeof(CustomChildWindow),
                                                                                 new PropertyMetadata(null, OnSelectedElementChangedInvalidated)
                                                                                 );

        public string SelectedElement
        {
            get
            {
                return (string)GetValue(SelectedElementProperty);
            }
            set
            {
                SetValue(SelectedElementProperty, value);
            }
        }

        /// <summary>
        /// Virtual so a subclass can react to changes; an override that skips the base call stops
        /// the routed event from being raised.
        /// </summary>
        protected virtual void SelectedElementChanged(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
            // The args must carry the routed event before RaiseEvent, which otherwise has no event
            // to route.
            args.RoutedEvent = CustomChildWindow.SelectedElementChangedEvent;
            RaiseEvent(args);
        }
        
        /// <summary>
        /// Registered with Bubble, so ancestors of the window in the element tree can also handle
        /// the change.
        /// </summary>
        public static readonly RoutedEvent SelectedElementChangedEvent = EventManager.RegisterRoutedEvent(
        "OnSelectedElementChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(CustomChildWindow));

        public event RoutedPropertyChangedEventHandler<string> OnSelectedElementChanged
        {
            add
            {
                AddHandler(SelectedElementChangedEvent, value);
            }
            remove { RemoveHandler(SelectedElementChangedEvent, value); }
        }

        private static void OnSelectedElementChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomChildWindow dateTimeUpDown = (CustomChildWindow)d;
            dateTimeUpDown.SelectedElementChanged((string)e.OldValue, (string)e.NewValue);
        }
        
    }
}
