/*
 * Attached IsFocused property that ties a nullable bool to an element's keyboard focus in both
 * directions: setting true calls Focus, and GotFocus and LostFocus handlers write true or false
 * back. A hidden element is focused once it becomes visible. For a ComboBox, focus events are
 * ignored while its inner editable text box holds focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Extension for manage the Focus event
    /// </summary>
    public static class FocusExtension
    {
        /// <summary>
        /// Initialize the Dependecy Property IsFocusedProperty
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
          DependencyProperty.RegisterAttached(
            "IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata( IsFocusedChanged));
        /// <summary>
        /// Property for get the IsFocus
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            // Null is the default, meaning the property has not been set on this element.
            return (bool?)element.GetValue(IsFocusedProperty);
        }
        /// <summary>
        /// Set the IsFocused value
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            element.SetValue(IsFocusedProperty, value);
        }
        /// <summary>
        /// Manage the IsFocusedChanged event
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void IsFocusedChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            // Handlers are attached only on a change away from the default null, and never on a
            // ComboBox's inner text part.
            if (e.OldValue == null && fe.Name != "PART_EditableTextBox")
            {
                fe.GotFocus += FrameworkElement_GotFocus;
                fe.LostFocus += FrameworkElement_LostFocus;
            }
            // A hidden element gets a handler that calls Focus once it is shown, provided
            // IsFocused is still true then.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // Only true moves focus, and false leaves focus where it is. A null new value
                // makes the unboxing cast throw, and the catch below absorbs that.
                if ((bool)e.NewValue && (e.NewValue != e.OldValue))
                    fe.Focus();  // Don't care about false values.
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }
        }
        /// <summary>
        /// Manages the IsVisibleChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void fe_IsVisibleChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // The handler stays attached until the element is visible with IsFocused true, so a
            // value reset to false before showing takes no focus.
            if (fe.IsVisible && (bool?)fe.GetValue(FocusExtension.IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }
        /// <summary>
        /// Manages the GotFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool retVal = true;
            if (sender is ComboBox)
            {
                // Looks up the editable text part in the ComboBox's template; a template without
                // that part gives null, and the value is updated as usual.
                var cboInput = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox",
               ((ComboBox)(sender)));
                // GotFocus bubbles up from the inner text box, so while that box holds focus the
                // value is left unchanged.
                if (cboInput != null && cboInput.IsFocused == true)
                    retVal = false;
            }
            if(retVal==true)
                fe.SetValue(FocusExtension.IsFocusedProperty, true);
        }
        /// <summary>
        /// Manages the LostFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool retVal = true;
            if (sender is ComboBox)
            {
                var cboInput = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox",
                               ((ComboBox)(sender)));
                // Same check as in GotFocus: if the inner text box is still focused, IsFocused
                // keeps its current value.
                if (cboInput != null && cboInput.IsFocused == true)
                    retVal = false;
            }
            if (retVal == true)
                fe.SetValue(FocusExtension.IsFocusedProperty, false);
        }  


    }
}
