using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Attached IsFocused property that moves keyboard focus to an element when it is set to true,
    /// and keeps the property in step with the element's real focus.
    /// </summary>
    public static class FocusExtension
    {
        /// <summary>
        /// The last element that got or lost focus, tracked by hash code and shared across all
        /// elements. -15 is an initial and reset value meant not to match any element.
        /// </summary>
        private static int _LastLostFocusHashCode = -15;
        private static int _LastGotFocusHashCode = -15;

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused",
                typeof(bool?),
                typeof(FocusExtension),
                new FrameworkPropertyMetadata(IsFocusedChanged)
                );

        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            // Focus handlers are attached only on the first set from null, so they are not
            // subscribed again on later changes. The editable text box inside a combo box gets no
            // handlers.
            if (e.OldValue == null)
            {
                string n = fe.Name;
                string an = "";

                if (n == "PART_EditableTextBox")
                {
                    an = "";
                }
                else
                {
                    // sign up for got focus
                    fe.GotFocus += new RoutedEventHandler(FrameworkElement_GotFocus);

                    // sign up for lost focus
                    fe.LostFocus += new RoutedEventHandler(FrameworkElement_LostFocus);
                    
                }
            }

            // An element that is not visible cannot take focus, so focusing is retried when it
            // becomes visible.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
            try
            {
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        fe.Focus(); // Don't care about false values.
                    }
            }
            catch (Exception ex)
            {
                string t = ex.Message.ToString();
            }
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // The handler is unsubscribed only once focus is applied, so it stays attached while
            // IsFocused is false.
            if (fe.IsVisible && (bool?)fe.GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string oName = "";
            FrameworkElement fe = (FrameworkElement)sender;

            oName = fe.Name;

            // only react to the focus change for an object once even if they have focus multiple times
            if (_LastGotFocusHashCode != fe.GetHashCode())
            {
                fe.SetValue(IsFocusedProperty, true);
            }

            _LastGotFocusHashCode = fe.GetHashCode();
            _LastLostFocusHashCode = -15;
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string oName = "";
            FrameworkElement fe = (FrameworkElement)sender;

            oName = fe.Name;

            bool tryFabric = true;

            
            // only react to the focus change for an object once even if they have focus multiple times
            if (_LastLostFocusHashCode != fe.GetHashCode())
            {
                if (tryFabric) fe.SetValue(IsFocusedProperty, false);
            }

            _LastLostFocusHashCode = fe.GetHashCode();
            _LastGotFocusHashCode = -15;
        }
    }
}
