/*
 * Provides an IsFocused attached property that ties a WPF element's keyboard focus to a nullable
 * bool in both directions. The first time the value leaves its null default, the change callback
 * hooks GotFocus and LostFocus so real focus changes are written back, and setting it to true
 * calls Focus. If the element is not yet visible, the focus request is retried from
 * IsVisibleChanged. For a ComboBox, focus held by its inner PART_EditableTextBox is not written
 * back.
 */
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    using System.Windows;
    using System.Windows.Controls;

    public static class FocusExtension
    {
        /// <summary>
        /// Declared as bool? so null marks the not-yet-initialised state; the change callback
        /// treats an old value of null as the first assignment.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused",
            typeof(bool?),
            typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));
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
        
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws InvalidCastException if the property is set on a DependencyObject
            // that is not a FrameworkElement.
            FrameworkElement fe = (FrameworkElement)d;

            // Only the first change away from null subscribes the focus handlers, so later
            // true/false flips add no duplicates; an element named PART_EditableTextBox is left
            // unsubscribed.
            if (e.OldValue == null)
            {
                string name = fe.Name;

                string partEditableTextBox = "";

                if (name == "PART_EditableTextBox")
                {
                    partEditableTextBox = "";
                }
                else
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
                
            }
            // Focus on a hidden element does not take effect, so a visibility handler is attached
            // to try again once the element is shown.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
             
                try
                {
                    // A null new value makes the bool unbox throw, which the catch absorbs, so
                    // clearing the property to null does nothing; false leaves focus where it is.
                    if (e.NewValue != e.OldValue)
                        if ((bool)e.NewValue)                            
                        {
                            fe.Focus();
                        }
                }
                catch (Exception exp)
                    {
                       string msg =  exp.Message.ToString();
                   }
               }
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible)
            {
                // A null value counts as false; the handler is removed only after a focus
                // attempt is made, so it keeps firing on every visibility change until then.
                if ((bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
                {
                    fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                    fe.Focus();
                }
            }

        }

        /// <summary>
        /// Writing true re-enters IsFocusedChanged, which calls Focus on an element that already
        /// has it.
        /// </summary>
        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string controlName = "";

            FrameworkElement fe = (FrameworkElement)sender;

            controlName = fe.Name;
            bool flag = true;

            if (sender is ComboBox)
            {
                // If the ComboBox's editable text box holds focus, the write-back is skipped.
                TextBox tb = ((TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)));

                if (tb != null)
                {
                    if (tb.IsFocused)
                        flag = false;
                }
            }

            if (flag)
                fe.SetValue(IsFocusedProperty, true);
        }

        /// <summary>
        /// Mirror of the GotFocus handler: writing false re-enters IsFocusedChanged without calling
        /// Focus.
        /// </summary>
        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string controlName = string.Empty;

            FrameworkElement fe = (FrameworkElement)sender;
            controlName = fe.Name;
            bool flag = true;

            if (sender is ComboBox)
            {
                TextBox tb = ((TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)));

                if (tb != null)
                {
                    if (tb.IsFocused)
                        flag = false;
                }
            }

            if (flag)
                fe.SetValue(IsFocusedProperty, false);
        }

    }
}
