/*
 * Adds an attached IsFocused property that keeps an element's keyboard focus and a bound bool? in
 * step in both directions. Setting it to true focuses the element and waits until the element is
 * visible if needed. The element's GotFocus and LostFocus write true or false back. For a
 * ComboBox, these updates are skipped while its inner PART_EditableTextBox has focus, so the value
 * does not flip as focus moves inside the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    public static class FocusExtension
    {
        public static readonly DependencyProperty IsFocusedProperty =
               DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
               new FrameworkPropertyMetadata(IsFocusedChanged));

        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null) throw new System.ArgumentNullException("element");

            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null) throw new System.ArgumentNullException("element");

            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// An old value of null means the property is being set for the first time from its null
        /// default, so the focus handlers are attached once. Elements named PART_EditableTextBox
        /// are skipped. The cast requires a FrameworkElement.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            if (e.OldValue == null)
            {
                string controlName = fe.Name;
                if (controlName != "PART_EditableTextBox")
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }

            }

            // For a hidden element, fe_IsVisibleChanged gives focus when the element is shown.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // Setting the value back to null fails the unboxing here and the catch swallows
                // it, so only true causes a focus change.
                if (e.NewValue != e.OldValue && (bool)e.NewValue)
                {
                    fe.Focus();
                }
            }
            catch (System.Exception ex)
            { ex.Message.ToString(); }
           
        }
        /// <summary>
        /// Focuses the element and unsubscribes only when the element is visible and IsFocused is
        /// still true.
        /// </summary>
        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }
        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {

            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool update = true;
            // If the ComboBox's editable text box already has focus, the property is left
            // unchanged.
            if (sender is ComboBox)
            {
                var cb = (ComboBox)sender;
                TextBox txtBox = (TextBox)cb.Template.FindName("PART_EditableTextBox", cb);
                if (txtBox != null && txtBox.IsFocused)
                {
                    update = false;
                }
            }
            if (update)
            {
                fe.SetValue(IsFocusedProperty, true);
            }

        }

        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool update = true;
            if (sender is ComboBox)
            {
                var cb = (ComboBox)sender;
                TextBox txtBox = (TextBox)cb.Template.FindName("PART_EditableTextBox", cb);
                if (txtBox != null && txtBox.IsFocused)
                {
                    update = false;
                }
            }

            if (update)
            {
                fe.SetValue(IsFocusedProperty, false);
            }
        }
    }

}
