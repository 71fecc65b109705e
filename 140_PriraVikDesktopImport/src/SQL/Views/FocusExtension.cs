using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Import.SQL.Views
{
    /// <summary>
    /// Keeps a nullable bool attached property and keyboard focus in step, in both directions.
    /// </summary>
    public static class FocusExtension
    {

        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsFocusedProperty = 
            DependencyProperty.RegisterAttached(
        "IsFocused", 
        typeof(bool?), 
        typeof(FocusExtension), 
        new FrameworkPropertyMetadata(IsFocusedChanged));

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

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;

            // Only handle the Initial setting
            if (e.OldValue == null)
            {
                    // The inner text box of an editable ComboBox gets no focus handlers, so only
                    // the ComboBox itself writes the value back.
                    switch (fe.Name)
                    {
                        case "PART_EditableTextBox":
                            break;
                        default:
                            // Listen out for the Focused event 
                            fe.GotFocus += FrameworkElement_GotFocus;

                            // Listen out for when focus leaves the FrameworkElement
                            fe.LostFocus += FrameworkElement_LostFocus;
                            break;
                    }
                
            }

            // If we set Focus to true, see if we can fulfil our request
            if (!fe.IsVisible)
            {
                // Focus when visible
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
            // A null NewValue makes the bool cast throw, and any exception from Focus is swallowed
            // here as well.
            try
            {
                if (e.NewValue != e.OldValue)
                {
                    if ((bool)e.NewValue == true)
                    {
                        fe.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;

            // if the Framework element is now visible and we are trying to focus it
            if (fe.IsVisible && (bool?)fe.GetValue(IsFocusedProperty) == true)
            {
                // unhook this event and set focus
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                // The handler unhooks itself first, so focus is requested only once per visibility
                // wait.
                fe.Focus();
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool set = true;

            // Are we a combo box?
            if (sender is ComboBox)
            {
                // FindName returns null when the template has no PART_EditableTextBox, and then
                // the value is set as usual.
                var box = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender));
                if (box != null)
                {
                    // Does the Combo box's Textbox have focus?
                    if (box.IsFocused)
                    {
                        // Focus inside the ComboBox's own text box leaves the property unchanged,
                        // so moving between the two parts does not toggle it.
                        set = false;
                    }
                }
            }

            // The value is written back so a two-way binding sees user-driven focus changes.
            if (set) 
                fe.SetValue(IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            var name = fe.Name;
            bool set = true;

            // Are we a combo box?
            if (sender is ComboBox)
            {
                // The lookup matches GotFocus, so both handlers treat the inner text box the same
                // way.
                var box = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender));
                if (box != null)
                {
                    // Does the Combo box's Textbox have focus?
                    if (box.IsFocused)
                    {
                        set = false;
                    }
                }
            }

            // Writing false here lets a later true binding value focus the element again.
            if (set) 
                fe.SetValue(IsFocusedProperty, false);
        }
    }
}
