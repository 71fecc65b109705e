/*
 * Provides an attached nullable bool IsFocused that ties a view-model flag to keyboard focus in
 * both directions. Setting it true focuses the element. If the element is hidden, focusing waits
 * until it becomes visible. The first assignment hooks GotFocus and LostFocus, so real focus
 * changes are written back to the property. For an editable ComboBox, focus events are ignored
 * while its inner text box holds focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public static class FocusExtension
    {
        public static readonly DependencyProperty IsFocusedProperty =
          DependencyProperty.RegisterAttached("IsFocused", typeof(bool?),
          typeof(FocusExtension),
          new FrameworkPropertyMetadata(
              new PropertyChangedCallback(FocusExtension.IsFocusedChanged)));
             

        private static void IsFocusedChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)d;
            // Handlers are attached only on the first assignment, when the old value is null, so
            // later changes do not stack them. The inner editable text box of a ComboBox template
            // is excluded.
            if (e.OldValue == null && !element.Name.Equals("PART_EditableTextBox"))
            {
                element.GotFocus += FrameworkElement_GotFocus;
                element.LostFocus += FrameworkElement_LostFocus;

            }
            // Focus would have no effect on a hidden element, so focusing is deferred until the
            // element becomes visible.
            if (!element.IsVisible)
            {
                element.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                // A null new value fails the bool unbox and ends in the catch below, so clearing
                // the property does nothing here.
                if (e.NewValue != e.OldValue && (bool)e.NewValue == true)
                {
                    element.Focus();
                }
            }
            catch (Exception ex1)
            {
                ex1.Message.ToString();
            }
        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            // Focuses only if the property is still true when the element appears, then detaches
            // so later visibility changes do not move focus.
            if (element.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                element.IsVisibleChanged -= fe_IsVisibleChanged;
                element.Focus();
            }
        }

        static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string aname = fe.Name;
            bool setFocused = true;
            // For a ComboBox, focus that lands on its inner text box leaves the property
            // unchanged.
            if (sender is ComboBox)
            {
                TextBox tb = (TextBox)((ComboBox) sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender));
                if (tb != null)
                {
                    if (tb.IsFocused)
                    {
                        setFocused = false;
                    }
                }
            }

            if (setFocused)
            {
                // Writing the property re-enters IsFocusedChanged with a non-null old value, so no
                // handlers are added again.
                fe.SetValue(FocusExtension.IsFocusedProperty, true);
            }
        }

        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            string aname = fe.Name;
            bool changeIsFocused = true;
            if (sender is ComboBox)
            {
                TextBox tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", ((ComboBox)sender));
                if (tb != null)
                { 
                    if (tb.IsFocused)
                    {
                        changeIsFocused = false;
                    }    
                }
            }

            if (changeIsFocused)
            {
                fe.SetValue(FocusExtension.IsFocusedProperty, false);
            }
        }

        /// <summary>
        /// This accessor pair is needed for XAML attached-property syntax; both methods reject a
        /// null element.
        /// </summary>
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
    }
}
