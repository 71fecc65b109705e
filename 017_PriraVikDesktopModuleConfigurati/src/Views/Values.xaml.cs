/*
 * Two WPF helpers for the views. A one-way converter turns an enum value into display text taken
 * from attributes on its field: DropDownDisplayAttribute first, then DescriptionAttribute. An
 * attached IsFocused property moves keyboard focus to an element when it is set to true, and keeps
 * itself in step with the element's own GotFocus and LostFocus events. That two-way syncing lets a
 * view model both request focus and observe it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PriraVik.Desktop.ModuleConfigurationRepair.Models;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Views
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Looks up the field whose name is value.ToString(). For a combined flags value, or a
        /// number with no named member, no such field exists and the result is an empty string.
        /// Attribute types are matched exactly, so subclasses of either attribute are ignored.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if(fi != null)
                { 
                    object[] fieldAttrs = fi.GetCustomAttributes(false);
                    if (fieldAttrs.Length == 0)
                    {
                    }
                    else
                    {
                        Type dropdownDisplayType = typeof(DropDownDisplayAttribute);
                        Type descriptionType = typeof(DescriptionAttribute);

                        // The parameter "NODROPDOWN", in any case, skips DropDownDisplayAttribute
                        // and uses only the Description. For a field carrying both attributes, no
                        // parameter gives the DropDownDisplay Name, while "NoDropDown" gives the
                        // Description.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (object attr in fieldAttrs)
                            {
                                if (attr.GetType() == descriptionType)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DescriptionAttribute)attr).Description;
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                        else
                        {
                            foreach (object attr in fieldAttrs)
                            {
                                if (attr.GetType() == dropdownDisplayType)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DropDownDisplayAttribute)attr).Name;
                                    }
                                    return ((DropDownDisplayAttribute)attr).Name;
                                }
                            }
                            //otherwise get display
                            foreach (object attr in fieldAttrs)
                            {
                                if (attr.GetType() == descriptionType)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DescriptionAttribute)attr).Description;
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                    }
                }
            }
            //there was no enum attribute
            return string.Empty;
        }

        /// <summary>
        /// Conversion is one-way; a two-way binding that writes back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }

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

        static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;

            // OldValue is null the first time the property is set, because its default is null.
            // That is when the focus handlers are attached, once per element. Elements named
            // PART_EditableTextBox get no handlers.
            if (e.OldValue == null)
            {
                string name = fe.Name;
                string watch = "";
                if(name == "PART_EditableTextBox")
                {
                    watch = "";
                }
                else
                {
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }

            // An element that is not visible cannot take focus, so focus is retried from
            // fe_IsVisibleChanged once the element becomes visible.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // Setting the property to null makes the bool cast throw, which the catch absorbs,
                // so null only clears the value.
                if (e.NewValue != e.OldValue)
                if ((bool)e.NewValue)
                {
                    fe.Focus(); // Do not care about the focus return value.
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Focuses the element on the first change to visible while IsFocused is still true, then
        /// unhooks itself.
        /// </summary>
        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus(); // Do not care about the focus return value.
            }
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;

            name = fe.Name;
            bool goAhead = true;
            // GotFocus bubbles up from a ComboBox's inner editable text box. While that text box
            // holds focus the update is skipped, so focus moving inside the ComboBox does not
            // change the bound value.
            if (sender is ComboBox)
            {
                TextBox PART_EditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (PART_EditableTextBox != null)
                {
                    if (PART_EditableTextBox.IsFocused) goAhead = false;
                }
            }
            if(goAhead)
                fe.SetValue(IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement fe = (FrameworkElement)sender;

            name = fe.Name;
            bool goAhead = true;
            // Same ComboBox check as on GotFocus: LostFocus raised while the inner text box holds
            // focus leaves IsFocused true.
            if(sender is ComboBox)
            {
                TextBox PART_EditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if(PART_EditableTextBox != null)
                {
                    if(PART_EditableTextBox.IsFocused) goAhead = false;
                }
            }
            if(goAhead)
                fe.SetValue(IsFocusedProperty, false);
        }
    }
}
