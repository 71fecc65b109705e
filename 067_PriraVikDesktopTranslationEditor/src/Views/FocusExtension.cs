using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    public static class FocusExtension
    {
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }
            // Returns null until a value is set, since the registered metadata leaves bool? at its
            // default of null.
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null) { throw new ArgumentNullException("element"); }
            element.SetValue(IsFocusedProperty, value);
        }

        /// The (attached) property that we need
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

        /// We need to wire up Focus changed events and 
        /// set focus as needed
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attaching to a DependencyObject that is not a FrameworkElement throws here, outside
            // the try.
            FrameworkElement c = (FrameworkElement)d;

            // We can react to a change in either direction.
            // That is, setting the mapping this way also triggers focus.
            // This is because we need to set focus after the control
            // becomes visible (towards the application).
            // So we listen.

            // We want to wire up the change only if we have not done
            // so before.  We do that at the time we add an event handler.
            if (e.OldValue == null)
            {
                // Exception, in case we get fed a PART_EditableTextBox into 
                //  the IsFocused property... (which is what a combobox ends up 
                //   trying to do...

                // With a combo, we came in from the textbox focus event.
                // This event handler (gotfocus) does not handle that event properly.
                string cname = c.Name;
                // Handlers are hooked only when the value leaves null, and the focus handlers
                // below never write null back. The ComboBox's editable text box is skipped so only
                // the ComboBox tracks focus.
                if (cname != "PART_EditableTextBox")
                {
                    c.GotFocus += FrameworkElement_GotFocus;
                    c.LostFocus += FrameworkElement_LostFocus;
                }
            }

            // Hook the visibility changes for the target..
            if (!c.IsVisible)
                c.IsVisibleChanged += fe_IsVisibleChanged;

            // A false or null value never moves focus; unboxing a null NewValue throws and is
            // swallowed here. Focus on a hidden element does nothing, so the visibility hook above
            // retries it.
            try
            {
                // But if we're losing focus (field goes out of focus), we do nothing.
                if (e.NewValue != e.OldValue)  // Getting focus.
                    if ((bool)e.NewValue) // Triggering focus
                    {
                        // Now, set focus on the target..

                        c.Focus();
                    }
            }catch (Exception)
            {
            }
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
            // Only react to true visibility (otherwise we end up losing focus).
            FrameworkElement fe = (FrameworkElement)sender;
            // The hook stays attached until the element is visible with IsFocused true, so it runs
            // on each visibility change until then.
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                // Remove the eventhandler..
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        // Attach our handling for the gotfocus so that we can set focus in a bindable
        // way by calling (via binding) SetValue(IsFocusedProperty, true);
        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // When coming in from child gotfocus for a combbox (which also has a textbox as a child handler),
            // we end up triggering gotfocus on the textbox, which seems to ruin instances where
            // we trigger focus from the combobox as an object's isfocused = false, in order to start
            // typing in a combobox...
            bool doit = true;
            // GotFocus bubbles, so focus entering the ComboBox's editable text box also reaches
            // the ComboBox; while that text box holds focus the property is left as it is.
            if (sender is ComboBox)
            {
                TextBox t1 = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (t1 != null)
                {
                    if (t1.IsFocused)
                        doit = false;
                }
            }

            // Writing true re-enters IsFocusedChanged, which calls Focus on an element that
            // already has it.
            if (doit)  // Whether this is a combobox or not.
                fe.SetValue(IsFocusedProperty, true);
            

        }

        // Attach our handling for the lostfocus so that we can apply focus in a bindable
        // way by calling (via binding) SetValue(IsFocusedProperty, false);
        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;

            bool doit = true;
            if (sender is ComboBox)
            {
                TextBox t1 = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (t1 != null)
                {
                    if (t1.IsFocused)
                        doit = false;
                }
            }
            if (doit)
                fe.SetValue(IsFocusedProperty, false);
        }
    }
}
