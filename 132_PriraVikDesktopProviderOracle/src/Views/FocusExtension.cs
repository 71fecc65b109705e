using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Provider.Oracle.Views
{
    /// <summary>
    ///     Extensions for giving controls the ability to have focus bound to them..
    /// </summary>
    public static class FocusExtension
    {
        /// <summary>
        ///     Is focused dependency property
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata(IsFocusedChanged));

        /// <summary>
        ///     Gets the is focused.
        /// </summary>
        /// <param name="element">
        ///     The element.
        /// </param>
        /// <returns>
        ///     Value of attached property.
        /// </returns>
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return ((bool?)element.GetValue(IsFocusedProperty));
        }

        /// <summary>
        ///     Sets the is focused.
        /// </summary>
        /// <param name="element">
        ///     The element.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        ///     Determines whether [is focused changed] [the specified object].
        /// </summary>
        /// <param name="d">
        ///     The d.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)d;
            if (e.OldValue == null)
            {
                switch (element.Name)
                {
                    case "PART_EditableTextBox":
                        break;

                    default:
                        element.GotFocus += FrameworkElement_GotFocus;
                        element.LostFocus += FrameworkElement_LostFocus;
                        break;

                }
            }

            // A hidden element cannot take focus, so focusing waits for IsVisibleChanged.
            if (!element.IsVisible)
            {
                element.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // A null new value makes the bool cast throw, and the catch swallows it.
                if (e.NewValue != e.OldValue && (bool)e.NewValue)
                {
                    element.Focus();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        ///     Frameworks the element_ got focus.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            String name = fe.Name;

            bool flag = true;
            // Focus moving to a ComboBox's own editable text box leaves the property unchanged.
            // This keeps it from toggling between the combo and its inner box.
            if (sender is ComboBox)
            {
                TextBox child = ((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender) as TextBox;
                if (child != null && child.IsFocused)
                {
                    //set flag for focus return
                    flag = false;
                }
            }

            if (flag)
            {
                fe.SetValue(IsFocusedProperty, true);
            }
        }

        /// <summary>
        ///     Frameworks the element_ lost focus.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            String name = fe.Name;

            bool flag = true;
            // Same ComboBox rule as when focus is gained.
            if (sender is ComboBox)
            {
                TextBox child = ((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender) as TextBox;
                if (child != null && child.IsFocused)
                {
                    //set flag for focus return
                    flag = false;
                }
            }
            if (flag)
            {
                fe.SetValue(IsFocusedProperty, false);
            }
        }

        /// <summary>
        ///     Fes the is visible changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible)
            {
                // Only an element still flagged as focused takes focus when shown. The handler is
                // removed only then, so others keep waiting.
                if ((bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
                {
                    fe.IsVisibleChanged -= fe_IsVisibleChanged;
                    fe.Focus();
                }
            }
        }
    }
}
