/*
 * Attached bool? property IsFocused that links an element's keyboard focus to a bindable value in
 * both directions. Setting it to true calls Focus on the element, waiting until the element
 * becomes visible if needed, while GotFocus and LostFocus handlers write true or false back. For a
 * ComboBox, focus events are ignored while its editable text part holds focus. An element named
 * PART_EditableTextBox gets no focus handlers at all.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public static class FocusExtension
    {

        /// <summary>
        /// The default value is null, which IsFocusedChanged uses to recognize the first
        /// assignment.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
        DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
        new FrameworkPropertyMetadata(IsFocusedChanged));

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

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;
            // Focus handlers are attached only when the previous value was null, normally the
            // first time the property is set, so later true/false changes do not add them again.
            if (e.OldValue == null)
            {
                var s = fe.Name;
                string t = "";
                if (s == "PART_EditableTextBox")
                {
                    t = "";
                }
                else
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }

            // An invisible element does not take focus, so the request is retried from
            // fe_IsVisibleChanged once the element shows.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                if ((e.NewValue != e.OldValue) && ((bool)e.NewValue)) fe.Focus();

            }
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
            }
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            if (fe.IsVisible == true && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                // The handler removes itself after focusing, so it runs once for each pending
                // request.
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string s = "";
            var fe = (FrameworkElement)sender;
            s = fe.Name;
            bool b = true;
            // When the ComboBox's editable text box has focus, b is cleared and the property is
            // left unchanged.
            if (sender is ComboBox)
            {
                var c = ((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender) as TextBox;
                if (c != null)
                {
                    if (c.IsFocused)
                        b = false;
                }
            }
            if (b)
                fe.SetValue(IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string s = "";
            var fe = (FrameworkElement)sender;
            s = fe.Name;
            bool b = true;
            if (sender is ComboBox)
            {
                var c = ((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender) as TextBox;
                if (c != null)
                {
                    if (c.IsFocused)
                        b = false;
                }
            }
            if (b)
                fe.SetValue(IsFocusedProperty, false);
        }

    }
}
