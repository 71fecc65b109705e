/*
 * Attached IsFocused property that ties an element's keyboard focus to a bindable nullable bool in
 * both directions. Once hooked, the element's GotFocus and LostFocus events write true or false
 * back into the property; setting it to true moves focus to the element, waiting until the element
 * becomes visible if it is hidden. For a ComboBox, focus changes are not written back while its
 * editable text box holds focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Purge.Views
{
    public static class FocusExtension
    {
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            element.SetValue(IsFocusedProperty, value);
        }

        public static readonly DependencyProperty IsFocusedProperty =
           DependencyProperty.RegisterAttached(
               "IsFocused", typeof(bool?), typeof(FocusExtension),
               new FrameworkPropertyMetadata(IsFocusedChanged));

        /// <summary>
        /// Runs on every change, including the ones the focus handlers write back; the event hookup
        /// depends on the old value being null, which for a fresh element is its first set, so
        /// later changes do not add handlers again.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;

            // Attach to the events.
            if (e.OldValue == null)
            {
                string k = fe.Name;
                // An element with this name is skipped, so the inner text box of an editable
                // ComboBox does not push its own focus changes.
                if (k != "PART_EditableTextBox")
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }

            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // Setting null makes the bool cast throw, and the empty catch swallows it, so null
                // neither focuses the element nor raises an error.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        fe.Focus();  // Don't care about false values.
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Focuses the element once it turns visible while its property is still true, then unhooks
        /// itself; if it turns visible with the property false, it stays hooked.
        /// </summary>
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            bool yes = true;
            if (sender is ComboBox)
            {
                // FindName gives null when the template has no such part, and then yes stays true
                // and the value is written as usual.
                TextBox txtBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)((ComboBox)sender));

                if (txtBox != null)
                {
                    if (txtBox.IsFocused)
                        yes = false;
                }
            }

            if (yes)
                fe.SetValue(IsFocusedProperty, true);

        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            bool yes = true;
            if (sender is ComboBox)
            {
                TextBox txtBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)((ComboBox)sender));

                if (txtBox != null)
                {
                    if (txtBox.IsFocused)
                        yes = false;
                }
            }

            if (yes)
                fe.SetValue(IsFocusedProperty, false);
        }
    }
}
