/*
 * Keeps a WPF element's keyboard focus and a nullable bool attached property in step, in both
 * directions. Setting the property to true focuses the element, or waits until it first becomes
 * visible. GotFocus and LostFocus handlers write true or false back, so a two-way binding can
 * follow focus. When a ComboBox's own editable text box holds focus, the write-back is skipped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    public static class FocusExtension
    {
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null) throw new ArgumentNullException("element");
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null) throw new ArgumentNullException("element");
            element.SetValue(IsFocusedProperty, value);
        }

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata(IsFocusedChanged));

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws InvalidCastException unless the property is set on a
            // FrameworkElement.
            FrameworkElement fe = (FrameworkElement)d;

            // Focus handlers are hooked whenever the old value is the default null, which in
            // practice means the first assignment. The ComboBox's inner text box, named
            // PART_EditableTextBox, never gets handlers.
            if (e.OldValue == null && fe.Name != "PART_EditableTextBox")
            {
                fe.GotFocus += FrameworkElement_GotFocus;
                fe.LostFocus += FrameworkElement_LostFocus;
            }

            // Only handle the first time the visual is displayed.
            if (!fe.IsVisible)
                fe.IsVisibleChanged += fe_IsVisibleChanged;

            // Give initial focus.
            try
            {
                // Focus is given only when the new value is true. Any exception, such as unboxing
                // a null new value, is caught and ignored.
                if (e.NewValue != e.OldValue && (bool)e.NewValue == true) fe.Focus();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)fe.GetValue(IsFocusedProperty) == true)
            {
                // Unhooking on the first visible appearance with the property true means later
                // show/hide cycles don't steal focus again.
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string Name = fe.Name;

            if (sender != null)
            {
                bool sendPunch = true;
                if (sender is ComboBox)
                {
                    // GotFocus bubbles, so focus entering the combo's editable text box also
                    // raises it on the ComboBox. That case is detected here, and the property is
                    // left unchanged.
                    TextBox cTB = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                    if (cTB != null)
                    {
                        if (cTB.IsFocused == true)
                        {
                            sendPunch = false;
                        }
                    }
                }
                if (sendPunch == true)
                {
                    // Writing true re-enters IsFocusedChanged through the property metadata
                    // callback. That is how a bound source learns that the element gained focus.
                    fe.SetValue(FocusExtension.IsFocusedProperty, true);
                }
            }
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string Name = fe.Name;

            if (sender != null)
            {
                bool sendPunch = true;
                if (sender is ComboBox)
                {
                    TextBox cTB = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                    if (cTB != null)
                    {
                        if (cTB.IsFocused == true)
                        {
                            sendPunch = false;
                        }
                    }
                }

                if (sendPunch == true)
                {
                    // Writing false tells a two-way binding that focus left. Focus moving into the
                    // combo's own text box does not count as leaving.
                    fe.SetValue(FocusExtension.IsFocusedProperty, false);
                }
            }
        }
    }
}
