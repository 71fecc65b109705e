/*
 * An attached IsFocused property links an element's keyboard focus and a bool? value in both
 * directions. Setting it to true calls Focus on the element, or waits until a hidden element
 * becomes visible. GotFocus and LostFocus handlers write true or false back, so a bound view model
 * follows the real focus. For a ComboBox, write-back is skipped while its inner editable text box
 * holds focus.
 */
using System;
using System.Diagnostics;
using System.Windows;


namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    public static class FocusExtension
    {

        /// <summary>
        /// The is focued.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
                                     DependencyProperty.RegisterAttached("IsFocused",
                                                                           typeof(bool?), typeof(FocusExtension),
                                     new FrameworkPropertyMetadata(IsFocusedChanged));

        /// <summary>
        /// The get is focused.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="bool?"/>.
        /// </returns>
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            return (bool?)element.GetValue(IsFocusedProperty);
        }

        /// <summary>
        /// The set is focused.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="value">
        /// The value.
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
        /// The is focused changed.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to something that is not a
            // FrameworkElement.
            var element = (FrameworkElement)d;

            // The default value of a bool? property is null, so this runs when the value leaves
            // its unset state. Elements named PART_EditableTextBox get no focus handlers.
            if (e.OldValue == null && element.Name != "PART_EditableTextBox")
            {
                element.GotFocus += FrameworkElement_GotFocus;
                element.LostFocus += FrameworkElement_LostFocus;
            }
            // A hidden element cannot take focus, so focusing is also tried later, from the
            // visibility handler.
            if (!element.IsVisible)
            {
                element.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // A null new value fails the unboxing cast here, and the catch below only writes
                // the message to debug output.
                if (e.NewValue != e.OldValue && ((bool)e.NewValue) == true)
                {
                    element.Focus();
                }
            }
            catch (Exception ex)
            {
                Debug.Write(ex.Message);
            }
        }


        private static void fe_IsVisibleChanged(
                                     object sender,
                                    DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            // Runs on every visibility change. It unhooks itself only after the element is visible
            // while IsFocused is true, so it focuses once and stops.
            if (element.IsVisible && (bool?) ((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                element.IsVisibleChanged -= fe_IsVisibleChanged;
                element.Focus();
            }
        }

        /// <summary>
        /// The framework element_ got focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var s = element.Name;
            bool yes = true;

            // GotFocus is a bubbling routed event, so a ComboBox also sees focus reaching its
            // template's text box. That case is filtered out here.
            if (sender is System.Windows.Controls.ComboBox)
            {
                // FindName returns null when the template has no such part, and the null check
                // below then leaves yes true.
                var box = 
                    (System.Windows.Controls.TextBox)((System.Windows.Controls.ComboBox)sender).Template
                    .FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)sender);
                if (box != null && box.IsFocused)
                    yes = false;
            }

            if (yes)
            {
                // Writing true re-enters IsFocusedChanged. The old value is no longer null, so no
                // handlers are added again, and Focus is called on the element that already has
                // focus.
                element.SetValue(IsFocusedProperty, true);
            }
        }

        /// <summary>
        /// The framework element_ lost focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;

            var s = element.Name;
            bool yes = true;

            if (sender is System.Windows.Controls.ComboBox)
            {
                var box = 
                    (System.Windows.Controls.TextBox)((System.Windows.Controls.ComboBox)sender).Template
                    .FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)sender);
                if (box != null && box.IsFocused)
                    yes = false;
            }


            if (yes) 
            {
               // Writing false re-enters IsFocusedChanged, which calls Focus only for true, so the
               // element is just marked unfocused.
               element.SetValue(IsFocusedProperty, false);
            }
        }

    }
}
