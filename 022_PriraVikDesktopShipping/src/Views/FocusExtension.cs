using System;
using System.Windows;

namespace PriraVik.Desktop.Shipping.Views
{
    ///<summary>
    /// Attached property that lets a binding set the keyboard focus on an element and keeps the property in step with the element's focus.
    ///</summary>
    /// <remarks>
    /// FocusExtensions contains two static routing event handlers, FrameworkElement_GotFocus and FrameworkElement_LostFocus
    /// with two corresponding integers to track where the last event occurred.
    /// </remarks>
    public static class FocusExtension
    {
        /// <summary>
        /// These are shared by every element using the property. Each holds the hash code of the
        /// element that last raised that event, and -15 is the starting value; the other event puts it back.
        /// </summary>
        private static int _LastLostFocusHashCode = -15;
        private static int _LastGotFocusHashCode = -15;

        /// <summary>
        /// Defines whether this element should have it's focus set or not
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused",
                typeof(Nullable<Boolean>),
                typeof(FocusExtension),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(FocusExtension.IsFocusedChanged)));

        /// <summary>
        /// Gets the value for the IsFocused attached property.
        /// </summary>
        /// <param name="element">the dependnecyObject</param>
        /// <returns>the pertaining boolean</returns>
        public static Nullable<Boolean> GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            return (Nullable<Boolean>)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, Nullable<Boolean> value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>  Called when the IsFOcused is Changed  </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;
            // Handlers are attached only while the old value is null. Setting the property to null
            // and then back to a value attaches them again.
            if (e.OldValue == null)
            {
                string feName = fe.Name;
                // An element with this name never gets the focus handlers, so its property does
                // not follow its focus.
                if (feName != "PART_EditableTextBox")
                {
                    fe.GotFocus += new RoutedEventHandler(FrameworkElement_GotFocus);
                    fe.LostFocus += new RoutedEventHandler(FrameworkElement_LostFocus);
                }
            }
            // A hidden element cannot take focus. Focusing is retried from the visibility handler
            // once it becomes visible.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }

            // A null new value throws on the Boolean cast. That exception is swallowed here, so
            // clearing the property never moves focus.
            try
            {
                if (e.NewValue != e.OldValue)
                    if ((Boolean)e.NewValue)
                    {
                        fe.Focus();
                    }
            }
            catch (Exception)
            {
                // focus failures are ignored
            }
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // Stays subscribed until the element is both visible and flagged; it is then removed
            // and focus is applied.
            if (fe.IsVisible && (Nullable<Boolean>)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);

                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;

            // the event may be raised more than once for the same element; only the first one after a lost focus updates the property
            if (_LastGotFocusHashCode != fe.GetHashCode())
            {
                // This write re-enters IsFocusedChanged, which calls Focus on the already focused
                // element.
                fe.SetValue(IsFocusedProperty, true);
            }

            _LastGotFocusHashCode = fe.GetHashCode();
            _LastLostFocusHashCode = -15;

        }
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;

            // the event may be raised more than once for the same element; only the first one after a got focus updates the property
            if (_LastLostFocusHashCode != fe.GetHashCode())
            {
                // This write re-enters IsFocusedChanged. A false value never calls Focus.
                fe.SetValue(IsFocusedProperty, false);
            }
            _LastLostFocusHashCode = fe.GetHashCode();
            _LastGotFocusHashCode = -15;
        }
    }
}
