/*
 * Adds an attached IsFocused property that keeps an element's keyboard focus and a nullable bool
 * in step. A change to true calls Focus, and an element that is hidden at that moment is focused
 * later, when it becomes visible while the value is still true. The first assignment away from
 * null hooks GotFocus and LostFocus. Those handlers write true or false back into the property, so
 * a two-way binding follows the real focus. A ComboBox whose editable text box holds focus is left
 * unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Pickups.Views
{
    public static class FocusExtension
    {
        /// <summary>
        /// The property has no default value, so it reads null until it is first set.
        /// </summary>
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

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?),
            typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

        /// <summary>
        /// The cast throws InvalidCastException if the property is attached to something that is
        /// not a FrameworkElement.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            // An old value of null marks the first assignment, so the focus handlers are attached
            // then and not on later true and false changes.
            if (e.OldValue == null)
            {
                string name = fe.Name;
                string temp = "";
                // An element named PART_EditableTextBox gets no GotFocus or LostFocus handlers.
                if (name == "PART_EditableTextBox")
                {
                    temp = "";
                }
                else
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }
            // While the element is hidden, focusing is deferred to fe_IsVisibleChanged.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // Only a non-null true that differs from the old value moves focus. Setting false
                // does not take focus away. Any exception from Focus is caught and discarded.
                if (e.NewValue != null && !(e.NewValue == e.OldValue))
                    if ((bool)e.NewValue)
                    {
                        fe.Focus();
                    }
            }
            catch (Exception ex)
            {
                string strError = ex.Message.ToString();

            }
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // The handler unsubscribes before focusing, so later visibility changes do not pull
            // focus back.
            if (fe.IsVisible && (((FrameworkElement)sender).GetValue(IsFocusedProperty) as bool?) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            var fet = (FrameworkElement)sender;
            name = fet.Name;
            bool change = true;
            // If the ComboBox's own templated editable text box is focused, the value is not
            // written.
            if (sender is System.Windows.Controls.ComboBox)
            {
                ComboBox combo = (System.Windows.Controls.ComboBox)sender;
                var tb = (TextBox)combo.Template.FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused) change = false;
                }
            }
            if (change) fet.SetValue(IsFocusedProperty, true);

        }
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            var fel = (FrameworkElement)sender;
            name = fel.Name;
            bool change = true;
            if (sender is System.Windows.Controls.ComboBox)
            {
                ComboBox combo = (System.Windows.Controls.ComboBox)sender;
                var tb = (TextBox)combo.Template.FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused) change = false;
                }

            }
            // Writing false re-enters IsFocusedChanged, which then moves no focus.
            if (change) fel.SetValue(IsFocusedProperty, false);
        }
    }
}
