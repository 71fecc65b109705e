using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace RepositoryDownloader.Views
{
    /// <summary>
    /// Shows an enum member's Description attribute text. Members without one show an empty string.
    /// </summary>
    [ValueConversion(typeof(System.Object), typeof(System.String))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Converts an enum into it's friendly looking display name
        /// looks through the MemberInfo..CustomAttributes .. looking for a "Description" item
        /// then returns the Description, or "EnumValue - Description" if "ENUMALSO" is the converter param
        /// </summary>
        /// <param name="value">the current enum value being requested (e.g. "RES")</param>
        /// <param name="targetType">the type that it is converting from (should always be enum)</param>
        /// <param name="parameter">additional information, "NODROPDOWN" and "ENUMALSO" are acceptable</param>
        /// <param name="culture">a reference to the language/culture of the UI on the client machine</param>
        /// <returns>"Description", "EnumValue - Description" or an empty string</returns>
        public System.Object Convert(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {

                // Only a single named member has a matching field. A combined flags value such as
                // "A, B" or an undefined number such as "5" finds no field, and the result is
                // empty.
                var enumType = value.GetType();
                var memInfo = enumType.GetField(value.ToString());
                if (!Equals(memInfo, null))
                {

                    // Any attribute counts for this check. A member whose attributes include no
                    // Description still falls through to the empty string below.
                    var attr = memInfo.GetCustomAttributes(false);
                    if (attr.Length == 0)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        var descriptionType = typeof(System.ComponentModel.DescriptionAttribute);
                        // With NODROPDOWN the parameter cannot also equal ENUMALSO, so this branch
                        // always returns the bare description.
                        if (!(parameter == null) && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (var attrType in attr)
                            {
                                // The type is matched exactly, so a subclass of
                                // DescriptionAttribute is not picked up. The first match wins.
                                if (attrType.GetType() == descriptionType)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " +
                                                   ((System.ComponentModel.DescriptionAttribute)attrType).Description;

                                    return ((System.ComponentModel.DescriptionAttribute)attrType).Description;

                                }
                            }
                        }
                        else
                        {
                            foreach (var descAttrType in attr)
                            {
                                if (descAttrType.GetType() == descriptionType)
                                {
                                    // The parameter is compared upper-cased. Value Red with
                                    // Description "Bright red" gives "Red - Bright red".
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " +
                                                   ((System.ComponentModel.DescriptionAttribute)descAttrType).Description;


                                    return ((System.ComponentModel.DescriptionAttribute)descAttrType).Description;

                                }
                            }
                        }
                        return string.Empty;
                    }
                }

            }
            return string.Empty;
        }

        public System.Object ConvertBack(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no reverse mapping, so this converter belongs only in one-way bindings.
            throw new Exception("Can not convert back");
        }

    }

    /// <summary>
    /// The attached IsFocused property lets a view model move keyboard focus by setting true. The
    /// focus handlers write the user's focus changes back into it.
    /// </summary>
    public static class FocusExtension
    {
        /// <summary>
        /// The type is nullable so that the default null marks "never set". Values written by the
        /// focus handlers reach a bound source only through a TwoWay binding.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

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
            // Attaching this to anything other than a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement fe = (FrameworkElement)d;


            // OldValue is null only on the first assignment, so the focus handlers are attached
            // once. Setting the property back to null and then to a value again would attach them
            // a second time.
            if (e.OldValue == null)
            {
                //set the GotFocus event handler only once
                string feName = fe.Name;
                string s = "";
                // A ComboBox's inner editable text box gets no handlers. Its owning ComboBox
                // checks that box instead.
                if (feName == "PART_EditableTextBox")
                {
                    s = "";
                }
                else
                {
                    fe.GotFocus += new RoutedEventHandler(FrameworkElement_GotFocus);
                    fe.LostFocus += new RoutedEventHandler(FrameworkElement_LostFocus);
                }
            }

            if (!fe.IsVisible)
            {
                //If the element is not visible then
                //we cannot set the focus on it. Therefore
                //we set up an event handler so that we will
                //be notified when the element becomes visible.
                //We then remove the event handler so that we
                //aren't left in the situation where we are always
                //trying to set the focus in response to the
                //IsVisibleChanged event.
                fe.IsVisibleChanged += new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
            }
            try
            {
                // Only true moves focus, and false leaves focus where it is. A null new value
                // fails the cast and lands in the catch.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        //update the focus
                        fe.Focus();
                    }
            }
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Handles the IsVisibleChanged event dynamically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible)
            {
                // Focus is applied only if the property is still true once visible. Otherwise the
                // handler stays attached for the next visibility change.
                bool isFocused = (bool?)((FrameworkElement)sender).GetValue(FocusExtension.IsFocusedProperty) == true;
                if (isFocused)
                {
                    fe.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(fe_IsVisibleChanged);
                    fe.Focus();
                }
            }
        }


        /// <summary>
        /// Handles the Got Focus event.
        /// </summary>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string currName = "";
            FrameworkElement fe = (FrameworkElement)sender;
            currName = fe.Name;

            bool setFlag = true;

            // GotFocus bubbles up from the ComboBox's editable text box. While that box holds
            // focus, IsFocused is left unchanged.
            if (sender is ComboBox)
            {
                //This code is a bit specific .. but handles combobox's where the group has 2 fields (ie. size height, width)
                TextBox tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused)
                        setFlag = false;
                }
            }

            if (setFlag)
                fe.SetValue(FocusExtension.IsFocusedProperty, true);
        }

        /// <summary>
        /// Handles the Lost Focus event.
        /// </summary>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string currName = "";
            FrameworkElement fe = (FrameworkElement)sender;
            currName = fe.Name;

            bool setFlag = true;

            // This mirrors GotFocus: while the inner editable text box is focused, IsFocused is
            // not cleared.
            if (sender is ComboBox)
            {
                //This code is a bit specific .. but handles combobox's where the group has 2 fields (ie. size height, width)
                TextBox tb = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);
                if (tb != null)
                {
                    if (tb.IsFocused)
                        setFlag = false;
                }
            }

            if (setFlag)
                fe.SetValue(FocusExtension.IsFocusedProperty, false);
        }
    }

    /// <summary>
    /// Turns a byte count into kilobytes with one decimal, formatted in the thread's current
    /// culture. Int64 or Int32 1536 uses integer division, giving "1.0 KB", while Double 1536 gives
    /// "1.5 KB". Null or any other type gives "0 KB".
    /// </summary>
    public class KbConverter : IValueConverter
    {
        public System.Object Convert(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string retVar = "0";
                if (value == null)
                    retVar = "0";
                else
                    if (value is System.Int64)
                    retVar = (((Int64)value) / 1024).ToString("0.0");
                else
                    if (value is System.Double)
                        retVar = (((Double)value) / 1024).ToString("0.0");
                    else
                        if (value is System.Int32)
                            retVar = (((Int32)value) / 1024).ToString("0.0");


                return retVar + " KB";
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// No back converter for this one
        /// </summary>
        public System.Object ConvertBack(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            // Display only. Nothing is written back to the source.
            return null;
        }
    }
}
