/*
 * Provides an attached nullable bool property that links an element's keyboard focus with a bound
 * value in both directions. Setting the value to true focuses the element, waiting until it
 * becomes visible if it is hidden. The first assignment also hooks GotFocus and LostFocus, so real
 * focus changes write true or false back into the property. Combo boxes whose editable text part
 * holds focus are left unchanged by those handlers.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace ToolboxCoreDatabase.Views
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

        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata(IsFocusedChanged));

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to something that is not a
            // FrameworkElement.
            FrameworkElement fe = (FrameworkElement)d;

            // Handlers are attached only on a change away from null, so later changes do not
            // subscribe twice; an element named PART_EditableTextBox is never hooked.
            if (e.OldValue == null)
            {
                switch (fe.Name)
                {
                    case "PART_EditableTextBox":
                        break;
                    default:
                        fe.GotFocus += FrameworkElement_GotFocus;
                        fe.LostFocus += FrameworkElement_LostFocus;
                        break;
                }

            }

            // A hidden element cannot take focus, so focusing is left to fe_IsVisibleChanged once
            // the element shows.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }

            try
            {


                // Only a change to true moves focus; a null new value makes the cast throw, and
                // the catch below discards any exception.
                if (e.NewValue != e.OldValue && ((bool)e.NewValue) == true)
                {
                    fe.Focus();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }
        }
        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                // Unsubscribes after the first successful focus; removing a newly built delegate
                // works because delegates to the same static method compare equal.
                fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                fe.Focus();
            }
        }

        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            string name = element.Name;
            bool standard = true;
            // When the combo box's own editable text box holds focus, the property is left as it
            // is.
            if (sender is ComboBox)
            {
                var c = (System.Windows.Controls.TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (c != null)
                {
                    if (c.IsFocused)
                    {
                        standard = false;
                    }
                }
            }

            if (standard)
            {
                // If this changes the value, it re-enters IsFocusedChanged, whose Focus call then
                // targets an element that already has focus.
                element.SetValue(IsFocusedProperty, true);
            }
        }


        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            string name = element.Name;
            bool standard = true;

            if (sender is ComboBox)
            {
                var c = (System.Windows.Controls.TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (c != null)
                {
                    if (c.IsFocused)
                    {
                        standard = false;
                    }
                }
            }

            if (standard)
            {
                // Setting false never moves focus, because IsFocusedChanged acts only on true.
                element.SetValue(IsFocusedProperty, false);
            }
            
        }
        
    }
}
