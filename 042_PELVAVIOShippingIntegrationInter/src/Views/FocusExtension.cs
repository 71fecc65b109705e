/*
 * Attached bool? property IsFocused that keeps a bound value and keyboard focus in step. The first
 * assignment hooks GotFocus and LostFocus so user focus writes true or false back into the
 * property. Setting it to true calls Focus, and for a hidden element a visibility handler applies
 * the focus once the element is shown. For a ComboBox, the focus handlers leave the value
 * unchanged while its inner editable text box holds focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.IntegrationInteraction.Views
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
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?),
            typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

        private static void IsFocusedChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            // The cast means the property can only be attached to FrameworkElement instances.
            FrameworkElement fe = (FrameworkElement)d;

            // The default value is null, so this branch runs on the first assignment; true/false
            // changes after that do not add the focus handlers again.
            if (e.OldValue == null)
            {
                string x = fe.Name;

                // An element with this name is the ComboBox's inner editor, which gets no handlers
                // of its own.
                if (x != "PART_EditableTextBox")
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }

                
            }

            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
            try
            {
                if (e.NewValue != e.OldValue)
                {
                    // A null new value makes this cast throw; the empty catch swallows that and
                    // any Focus failure, so the change then has no focus effect.
                    if ((bool)e.NewValue)
                    {
                        fe.Focus();
                    }
                }
                
            }
            catch (Exception)
            {
            }
        
       
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible)
            {
                // The handler is removed only when the element becomes visible while the property
                // is still true; otherwise it stays attached.
                if ((bool?)((FrameworkElement)sender).GetValue(FocusExtension.IsFocusedProperty) == true)
                {
                    fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                    fe.Focus();
                }
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fwdObj = (FrameworkElement)sender;

            bool setFocus = true;

            // Focus moving into the editable ComboBox's inner text box bubbles up here, and in
            // that case the value is left as it is.
            if (sender is ComboBox)
            {
                TextBox txtBx = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (txtBx != null)
                {
                    if (txtBx.IsFocused)
                        setFocus = false;
                }
            }

            // Writing true re-enters IsFocusedChanged, which calls Focus on the element that
            // already has it.
            if (setFocus)
                fwdObj.SetValue(FocusExtension.IsFocusedProperty, true);

           
        }
        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fwdObj = (FrameworkElement)sender;

            bool setFocus = true;

            if (sender is ComboBox)
            {
                TextBox txtBx = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (txtBx != null)
                {
                    if (txtBx.IsFocused)
                        setFocus = false;
                }
            }

            // Skipped while the inner text box is focused, so moving from the ComboBox into its
            // own editor does not clear the flag.
            if (setFocus)
                fwdObj.SetValue(FocusExtension.IsFocusedProperty, false);

         
        }

    }
}
