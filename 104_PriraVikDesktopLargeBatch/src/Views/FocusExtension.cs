/*
 * Attached property IsFocused that lets a view model move keyboard focus and observe it. Setting
 * it true calls Focus, waiting until the element is visible. The first assignment also hooks
 * GotFocus and LostFocus, so the element writes its real focus state back and a two-way binding
 * stays in sync. For a ComboBox, those handlers ignore focus changes while its editable text box
 * has focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.LargeBatch.Views
{
    public static class FocusExtension
    {
        /// <summary>
        /// Typed bool? so that an unset value (null) is told apart from false, which is how the
        /// change handler detects the first assignment.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(Nullable<bool>), typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

        public static Nullable<bool> GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (Nullable<bool>)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, Nullable<bool> value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// The property must be attached to a FrameworkElement, because this cast throws otherwise.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;

            // Look for changes
            if (e.OldValue == null)
            {
                // The editable text box inside a ComboBox template is skipped, so it does not
                // write focus state of its own.
                string name = fe.Name;
                if (name != "PART_EditableTextBox")
                {
                    // Subscribe for GotFocus and LostFocus
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }

            // Wait until control will be visible before set focus 
            if (!fe.IsVisible)
            {
                // Focus does not take effect on a hidden element, so focusing is retried in
                // fe_IsVisibleChanged once the element shows.
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            // Do the focus

            try
            {
                // Only a true value moves focus, and false leaves focus where it is. Any exception
                // here, including from casting a null new value, is swallowed.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        fe.Focus();   // now we do the focus
                    }
            }
            catch (Exception)
            { }
        }

        // Wait until control will be visible before set focus 

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // The handler stays subscribed until the element is visible while IsFocused is true,
            // then detaches before focusing.
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();    // now we do the focus
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement f = (FrameworkElement)sender;
            bool docontrol = true;
            if (sender is ComboBox)
            {
                // Template.FindName looks for the editable text box. If it is absent, x is null
                // and the update goes ahead.
                TextBox x = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)); // Exclude dynamic components in the template
                if (x != null)
                {
                    if (x.IsFocused)
                        docontrol = false;
                }
            }
            // Writing the property re-enters IsFocusedChanged, but the old value is no longer
            // null, so no handlers are added again.
            if (docontrol)
                f.SetValue(IsFocusedProperty, true);

        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement f = (FrameworkElement)sender;
            bool docontrol = true;
            if (sender is ComboBox)
            {
                TextBox x = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender)); // Exclude dynamic components in the template
                if (x != null)
                {
                    if (x.IsFocused)
                        docontrol = false;
                }
            }
            if (docontrol)
                f.SetValue(IsFocusedProperty, false);
        }

    }
}
