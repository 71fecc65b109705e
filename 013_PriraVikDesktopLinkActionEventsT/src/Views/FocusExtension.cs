/*
 * Adds a nullable IsFocused attached property that keeps an element's keyboard focus and a bound
 * value in step in both directions. Setting it to true moves focus to the element, or waits until
 * a hidden element becomes visible. The first non-null assignment also hooks GotFocus and
 * LostFocus, so the element writes its own focus state back. For a ComboBox, focus moving into its
 * editable text part is ignored so the value doesn't flip.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Views
{
    public static class FocusExtension
    {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
                 new FrameworkPropertyMetadata(IsFocusedChanged));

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
            FrameworkElement fe = (FrameworkElement)d;

            // A null old value marks the first assignment, so the focus handlers are added at that
            // point. An element named PART_EditableTextBox gets no handlers, which leaves its
            // parent ComboBox to report focus.
            if (e.OldValue == null)
            {
                string feName = fe.Name;
                string sindHi = "";

                if (feName == "PART_EditableTextBox")
                {
                    sindHi = "";
                }
                else
                {
                    // Subscribe to the GotFocus and LostFocus events
                    // so that we can maintain the IsFocused property
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }
            // WPF gives focus only to visible elements, so the attempt is repeated from
            // IsVisibleChanged once the element appears.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // Focus to the Element if set to True
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue == true)
                    {
                        fe.Focus();
                    }
            }
            catch (Exception Ex)
            {
                string nText = Ex.Message.ToString();
            }
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement pFrameworkElement = (FrameworkElement)sender;
            // Focuses only when the element is now visible and the property is still true.
            // Otherwise the handler stays attached for later visibility changes.
            if (pFrameworkElement.IsVisible && (bool?)((FrameworkElement)sender).GetValue(FocusExtension.IsFocusedProperty) == true)
            {
                // Stop the control from firing every time it is on / off the screen.
                pFrameworkElement.IsVisibleChanged -= fe_IsVisibleChanged;
                pFrameworkElement.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;
            name = fe.Name;
            bool FocusTrigger = true;
            // GotFocus bubbles up from the ComboBox's editable text box. While that text box holds
            // focus, the value is left unchanged.
            if (sender is ComboBox)
            {
                TextBox PART_EditableTextBox = (TextBox)((sender as ComboBox).Template.FindName("PART_EditableTextBox", sender as ComboBox));
                if (PART_EditableTextBox != null)
                {
                    if (PART_EditableTextBox.IsFocused) FocusTrigger = false;
                }
            }
            // Writing true re-enters IsFocusedChanged, which calls Focus on the element again.
            if (FocusTrigger)
                fe.SetValue(FocusExtension.IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;
            name = fe.Name;
            bool FocusTrigger = true;
            // This is the same ComboBox check as in GotFocus. If focus has only moved into the
            // editable text box, the value stays true instead of being cleared.
            if (sender is ComboBox)
            {
                TextBox PART_EditableTextBox = (TextBox)((sender as ComboBox).Template.FindName("PART_EditableTextBox", sender as ComboBox));
                if (PART_EditableTextBox != null)
                {
                    if (PART_EditableTextBox.IsFocused) FocusTrigger = false;
                }
            }
            if (FocusTrigger)
                fe.SetValue(FocusExtension.IsFocusedProperty, false);
        }
    }
}
