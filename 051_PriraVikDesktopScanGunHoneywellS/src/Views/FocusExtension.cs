using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Views
{
    public static class FocusExtension
    {
        /// <summary>
        /// Defaults to null. The change from null is what marks the first set. Focus changes reach
        /// a view model only through a TwoWay binding, since the metadata does not bind two-way by
        /// default.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
        DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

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

        /// <summary>
        /// The first non-null value hooks GotFocus and LostFocus. Elements named
        /// PART_EditableTextBox are not hooked. An element that is not yet visible is focused later
        /// from IsVisibleChanged.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)d;

            //only subscribe the first time a value is set
            if (e.OldValue == null)
            {
                if(fe.Name != "PART_EditableTextBox")
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
                
            }

            //if element is not visible then subscrive to IsVisibleChanged
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // Setting the value back to null fails the bool cast, and the exception is
                // swallowed by the catch below.
                if (e.NewValue != e.OldValue && (bool)e.NewValue)
                {
                    //if element is visible then focus
                    fe.Focus();
                    
                }
            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }


        }

        /// <summary>
        /// Stays subscribed until the element is visible with IsFocused true, then unsubscribes and
        /// focuses.
        /// </summary>
        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var fe = (FrameworkElement)sender;

            //if element is visible then focus
            if (fe.IsVisible)
            {
                if ((bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
                {
                    fe.IsVisibleChanged -= fe_IsVisibleChanged;
                    fe.Focus();
                }
            }
        }

        /// <summary>
        /// Writes true back on focus, except for a ComboBox whose editable text box holds focus.
        /// </summary>
        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var eleName = fe.Name;
            var ok = true;



            if(sender is ComboBox)
            {

                ///  On a Combobox, IsEditable is true, the component seems to loose focus instantly when selected.
                var textBox = (TextBox)(((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)));
                if (textBox != null && textBox.IsFocused)
                {
                    ok = false;
                }
            }
            /// don't do this if the control is the editable textbox of a combobox.
            if (ok)
            {
                fe.SetValue(IsFocusedProperty, true);
            }

           

        }

        /// <summary>
        /// Writes false back on lost focus, with the same ComboBox exception.
        /// </summary>
        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var eleName = fe.Name;
            var ok = true;

          

            if (sender is ComboBox)
            {

                ///  On a Combobox, IsEditable is true, the component seems to loose focus instantly when selected.
                var textBox = (TextBox)(((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)));
                if (textBox != null && textBox.IsFocused)
                {
                    ok = false;
                }
            }

            /// don't do this if the control is the editable textbox of a combobox.
            if (ok)
            {
                fe.SetValue(IsFocusedProperty, false);
            }

        }

    }
}
