/*
 * Provides an attached, nullable IsFocused property. A view model can move keyboard focus by
 * setting it to true, and GotFocus and LostFocus handlers write true or false back to report where
 * focus is. The first non-null assignment hooks those handlers. If the element is hidden, focusing
 * waits until IsVisibleChanged reports it visible. For ComboBoxes, focus moving into their
 * editable text box leaves the property alone.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public static class FocusExtension
    {
        #region Constants
        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused",
                                                                                                            typeof(bool?),
                                                                                                            typeof(FocusExtension),
                                                                                                            new FrameworkPropertyMetadata(new PropertyChangedCallback(IsFocusedChanged)));
        #endregion Constants

        #region Methods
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
        #endregion Methods

        #region Events
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;
            // Check if we have already subscribed on previous call and if not subscribe
            if (e.OldValue == null)
            {
                // An element named PART_EditableTextBox, the editable text box part of a ComboBox
                // template, gets no handlers; every other name falls to default and is hooked.
                string name = fe.Name;
                switch (name)
                {
                    default:
                        fe.GotFocus += FrameworkElement_GotFocus;
                        fe.LostFocus += FrameworkElement_LostFocus;
                        break;
                    case "PART_EditableTextBox":
                        // do nothing
                        break;
                }
            }

            // A hidden element cannot take focus, so focusing is also handed to
            // fe_IsVisibleChanged. This check runs on every change of the property.
            if (fe.IsVisible == false)
            {
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
            try
            {
                // For example, setting false and then true calls Focus. A null new value fails the
                // unboxing cast, and the catch absorbs the exception, so nothing is focused.
                if (e.NewValue != e.OldValue && (bool)e.NewValue == true)
                {
                    fe.Focus();
                }
            }
            catch (Exception ex1)
            {
                string x1 = ex1.Message.ToString();
            }
        }
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // The property is read again because it may have become false while the element was
            // hidden. The handler unsubscribes only after it actually focuses, so becoming visible
            // while the value is false keeps it waiting.
            if (fe.IsVisible == true && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                fe.Focus();
            }
        }
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string WhoCalled = "";
            FrameworkElement fe = (FrameworkElement)sender;
            WhoCalled = fe.Name;
            Boolean UpdateFocus = true;
            // GotFocus bubbles, so a ComboBox also sees focus arriving in its editable text box;
            // in that case the property is left unchanged.
            if (sender is ComboBox)
            {
                TextBox EditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (EditableTextBox != null)
                {
                    if (EditableTextBox.IsFocused == true)
                        UpdateFocus = false;
                }
            }
            // Writing true re-enters IsFocusedChanged only if the value differs. The old value is
            // then non-null, so no second pair of handlers is added.
            if (UpdateFocus == true)
                fe.SetValue(IsFocusedProperty, true);
        }
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string WhoCalled = "";
            FrameworkElement fe = (FrameworkElement)sender;
            WhoCalled = fe.Name;
            Boolean UpdateFocus = true;
            if (sender is ComboBox)
            {
                // Mirrors the GotFocus check, so focus passing into the ComboBox's own text box
                // does not clear the property.
                TextBox EditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (EditableTextBox != null)
                {
                    if (EditableTextBox.IsFocused == true)
                        UpdateFocus = false;
                }
            }
            if (UpdateFocus == true)
                fe.SetValue(IsFocusedProperty, false);
        }
        #endregion Events
    }
}
