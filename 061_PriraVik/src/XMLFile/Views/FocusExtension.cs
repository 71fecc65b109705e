/*
 * Attached IsFocused property that keeps a bindable bool? in step with an element's keyboard focus
 * in both directions. Setting it to true focuses the element, or waits until the element is
 * visible. A change away from null hooks GotFocus and LostFocus, which write true or false back.
 * For a ComboBox, focus events raised while its editable text box holds focus leave the value
 * alone.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace XMLFile.Views
{
    public static class FocusExtension
    {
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

        /// <summary>
        /// The null default makes the first assignment a change away from null, which is when the
        /// focus handlers are hooked.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached(
            "IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata((bool?)null,
            new PropertyChangedCallback(IsFocusedChanged)));

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            // Hooks the handlers whenever the old value is null; elements named
            // PART_EditableTextBox are left unhooked.
            if (e.OldValue == null && fe.Name != "PART_EditableTextBox")  // filter out some templated events
            {
                fe.GotFocus += FrameworkElement_GotFocus;
                fe.LostFocus += FrameworkElement_LostFocus;
            }

            // A hidden element cannot take focus, so focusing is retried from the visibility
            // handler.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // A null new value makes the unboxing throw, and the empty catch swallows that
                // just as it does a failing Focus call.
                if (e.NewValue != e.OldValue && (bool)e.NewValue)
                {
                    fe.Focus();
                }
            }
            catch (Exception)
            {
                // Do nothing...
            }
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // It unsubscribes only after focusing, so it keeps waiting while the element is hidden
            // or the value is not true.
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            bool doFocus = true;
            // For an editable ComboBox, focus moving into its own text box does not change
            // IsFocused.
            if (sender is ComboBox)
            {
                var tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (tb != null && tb.IsFocused) // Editable Combobox is being clicked in the textbox
                {
                    doFocus = false;
                }
            }

            if (doFocus)
                fe.SetValue(FocusExtension.IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            bool doFocus = true;
            if (sender is ComboBox)
            {
                var tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (tb != null && tb.IsFocused) // Editable Combobox is being clicked in the textbox
                {
                    doFocus = false;
                }
            }

            if (doFocus)
                fe.SetValue(FocusExtension.IsFocusedProperty, false);
        }
    }
}
