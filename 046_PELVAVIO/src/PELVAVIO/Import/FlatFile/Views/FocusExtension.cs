/*
 * Adds an IsFocused attached property that lets a view model move keyboard focus and track where
 * it is. Setting it to true focuses the element, retrying once a hidden element becomes visible.
 * The first assignment also hooks GotFocus and LostFocus, so focus changes write true or false
 * back into the property. For a ComboBox whose editable text box part holds focus, those writes
 * are skipped.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PELVAVIO.Import.FlatFile.Views
{
    public static class FocusExtension
    {
        /// <summary>
        /// Nullable bool with no default, so an element starts at null; IsFocusedChanged uses that
        /// null old value to detect the first assignment.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
            new FrameworkPropertyMetadata(IsFocusedChanged));

        /// <summary>
        /// Both accessors reject a null element with ArgumentNullException.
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

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast assumes the property is attached only to FrameworkElements; any other
            // DependencyObject throws here.
            FrameworkElement fe = (FrameworkElement)d;
            // Handlers are added when the old value is null, which for a default element is the
            // first assignment; a ComboBox's inner text box named PART_EditableTextBox is skipped.
            if ((e.OldValue == null) && fe.Name != "PART_EditableTextBox")
            {
                fe.GotFocus += FrameworkElement_GotFocus;
                fe.LostFocus += FrameworkElement_LostFocus;
            }
            //Checking The Controls Visibilty. If The Control Is Not Visible then Notify The control that its Visibility is Changed
            if (!fe.IsVisible)
            {
                // Focus cannot land on a hidden element, so fe_IsVisibleChanged repeats the
                // request once the element is shown.
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // Focus is requested only when the new value is true; a null new value makes the
                // cast throw, and the catch below discards that along with any focus error.
                if (e.NewValue != e.OldValue)
                {
                    if ((bool)e.NewValue == true)
                        fe.Focus();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Focuses the element once it is visible and its property is still true, then
        /// unsubscribes; if it becomes visible with the property false or null, the handler stays
        /// attached.
        /// </summary>
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement rOut = (FrameworkElement)sender;
            //Whenever the Controls visibility is changed this event is fired to whom attached this
            if (rOut.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                //removing the event as soon it shows 
                rOut.IsVisibleChanged -= fe_IsVisibleChanged;
                //Focus it self
                rOut.Focus();
            }
        }
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string senderName = fe.Name;
            //for combobox
            bool DoIt = true;
            // For a ComboBox the template lookup finds its editable text box, and when that text
            // box holds focus the write is skipped; a template without that part returns null and
            // the write goes ahead.
            if (sender is ComboBox)
            {
                TextBox CBTB = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (CBTB != null)
                {
                    if (CBTB.IsFocused)
                        DoIt = false;
                }
            }
            // Writing through SetValue reruns IsFocusedChanged, but the old value is no longer
            // null, so no second set of handlers is added.
            if (DoIt)
                fe.SetValue(IsFocusedProperty, true);
        }

        /// <summary>
        /// Mirrors the GotFocus handler but writes false, with the same ComboBox check on its
        /// editable text box.
        /// </summary>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string senderName = fe.Name;
            //for combobox
            bool DoIt = true;
            if (sender is ComboBox)
            {
                TextBox CBTB = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if(CBTB != null)
                {
                    if (CBTB.IsFocused)
                        DoIt = false;
                }
            }
            if(DoIt)
                fe.SetValue(IsFocusedProperty, false);
        }
    }
}
