/*
 * An attached IsFocused property lets a binding both move keyboard focus and observe it. Setting
 * it to true focuses the element. Gaining or losing focus writes true or false back. The first
 * time a value is set, focus handlers are hooked, except on an element named PART_EditableTextBox.
 * If the element is hidden, focusing waits for IsVisibleChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PELVAVIO.Location.DataProvider.Views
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

        public static void SetIsFocused(
        DependencyObject element, Nullable<bool> value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// No default value is given, so the property starts as null, which IsFocusedChanged uses
        /// to detect the first assignment.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
            "IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata(IsFocusedChanged));

        private static void IsFocusedChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Don't care about false values.
            FrameworkElement fe = (FrameworkElement)d;

            // OldValue is null only when the property moves off its null default, so the handlers
            // are attached then rather than on every change.
            if (e.OldValue == null)
            {
                string name = fe.Name;
                string sName = "";
                if (name == "PART_EditableTextBox")
                {
                    sName = "";
                }
                else
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }
            // A hidden element cannot take focus, so the attempt is repeated from
            // fe_IsVisibleChanged once it becomes visible.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // If NewValue is null the bool cast throws, and the catch swallows that along with
                // any error from Focus.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        fe.Focus(); // Don't care about false values.
                    }

            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
            }

        }

        static void fe_IsVisibleChanged(object sender,
      DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // Focus is taken only once the element is visible and the property is still true, and
            // the handler then detaches itself so it fires once.
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(FocusExtension.IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;
            name = fe.Name;
            bool bSet = true;

            // When a ComboBox's inner editable text box holds focus, the property is left
            // unchanged instead of being set.
            if (sender is ComboBox)
            {
                TextBox tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused) bSet = false;
                }
            }

            if (bSet) fe.SetValue(FocusExtension.IsFocusedProperty, true);
        }

        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;
            name = fe.Name;

            bool bSet = true;

            if (sender is ComboBox)
            {
                // Same ComboBox check as in GotFocus: the property stays true while focus sits in
                // the inner text box.
                TextBox tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused) bSet = false;
                }
            }

            if (bSet) fe.SetValue(FocusExtension.IsFocusedProperty, false);
        }
    }
}
