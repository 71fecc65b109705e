using System.Windows;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Views
{
    public static class FocusExtension
    {
        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata((bool?)null, new PropertyChangedCallback(IsFocusedChanged)));

        /// <summary>
        /// Runs every time the attached value changes. Focus handlers are attached only on the
        /// first change from null, so an element is subscribed once.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;

            if (e.OldValue == null)
            {
                string name = (fe).Name;

                string str = "";
                // The combo box's inner editable text box never gets handlers; its parent combo
                // tracks focus for it.
                if (name == "PART_EditableTextBox")
                    str = "";
                else
                {
                    //Setup handlers
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }

            // Only handle visible elements. The Loaded event of invisible elements is handled instead in the IsVisibleChanged event handler.
            if (!fe.IsVisible)
            {
                // Defer if not visible, since calling Focus() would then fail (silently)
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // A null-to-false or true-to-false change does not move focus; only a change to
                // true does.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        fe.Focus();
                    }
            }
            catch (System.Exception ex)
            {
                string strEx = ex.Message.ToString();
                // a silent ignore of the unhandled ex that will occur in design mode only
            }

        }

        /// <summary>
        /// This is for any uiElement change of visibilty.  It wont fire for the initLoad of the form which obviously is made visible already or wouldnt be on the form.
        /// It makes sure that the control is focused after it is visible.  
        /// </summary>
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // The handler detaches itself only after it has focused the element. While IsFocused
            // stays false it keeps listening.
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string str = "";
            FrameworkElement frameworkElement = (FrameworkElement)sender;
            str = frameworkElement.Name;
            bool setValue = true;
            // When focus lands on the combo's own editable text box, the flag is left unchanged,
            // so the focus events from the inner text box do not toggle it.
            if (sender is System.Windows.Controls.ComboBox)
            {
                var combo = (System.Windows.Controls.ComboBox)sender;
                System.Windows.Controls.TextBox editableText = (System.Windows.Controls.TextBox)combo.Template.FindName("PART_EditableTextBox", combo);
                if (editableText != null)
                {
                    if (editableText.IsFocused)
                        setValue = false;
                }
            }
            // Writing the value back keeps a two-way binding in step with the real focus. That
            // write goes through IsFocusedChanged, which calls Focus again only when the value
            // becomes true.
            if (setValue)
                frameworkElement.SetValue(FocusExtension.IsFocusedProperty, true);
        }
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string str = "";
            FrameworkElement frameworkElement = (FrameworkElement)sender;
            str = frameworkElement.Name;
            bool setValue = true;
            if (sender is System.Windows.Controls.ComboBox)
            {
                var combo = (System.Windows.Controls.ComboBox)sender;
                System.Windows.Controls.TextBox editableText = (System.Windows.Controls.TextBox)combo.Template.FindName("PART_EditableTextBox", combo);
                if (editableText != null)
                {
                    if (editableText.IsFocused)
                        setValue = false;
                }
            }

            if (setValue)
                frameworkElement.SetValue(FocusExtension.IsFocusedProperty, false);
        }
    }
}
