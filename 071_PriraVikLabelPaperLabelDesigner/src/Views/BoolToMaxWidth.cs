/*
 * Value converters for WPF bindings. BoolToMaxWidth acts only when the target type is bool: it
 * maps a bool to null or 0, and a nullable int to whether it is positive. BoolToVisibleOrHidden
 * maps bool to Visible or Collapsed and back. BorderConverter makes a uniform Thickness from a
 * number or a bool and returns the left width on the way back. ByteListByteConverter moves byte
 * data between List<byte>, byte[] and an ImageSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public class BoolToMaxWidth : IValueConverter
    {
        /// <summary>
        /// true gives null and false gives 0. A boxed int matches int?, so 5 gives true and 0 or -3
        /// give false. A null value matches neither test, and any other target type also gives
        /// null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                if (targetType == typeof(bool))
                    if ((bool)value)
                        return null;
                    else
                        return 0;
            if (value is int?)
                if (targetType == typeof(bool))
                {
                    int? i = (int?)value;
                    if (i.HasValue && i.Value > 0)
                        return true;
                    else
                        return false;
                }
            return null;

        }

        /// <summary>
        /// ConvertBack applies exactly the same mapping as Convert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                if (targetType == typeof(bool))
                    if ((bool)value)
                        return null;
                    else
                        return 0;
            if (value is int?)
                if (targetType == typeof(bool))
                {
                    int? i = (int?)value;
                    if (i.HasValue && i.Value > 0)
                        return true;
                    else
                        return false;
                }
            return null;

        }


    }
    public class BoolToVisibleOrHidden : IValueConverter
    {
        /// <summary>
        /// value must be a bool, because the unboxing cast throws on null or any other type. false
        /// gives Collapsed, which frees the layout space, rather than Hidden.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both map back to false.
            if ((System.Windows.Visibility)value == System.Windows.Visibility.Visible)
                return true;
            else
                return false;
        }
    }
    public class BorderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

           // Only int and double count as numbers here; float or decimal fall through to the bool
           // check and then give null. For example, 2.5 gives a Thickness of 2.5 on all four
           // sides.
           var i = value is int || value is double;
            if (i)
            {
                var val = 0.0;
                double.TryParse(value.ToString(), out val);
                return new System.Windows.Thickness(val);
            }
            {
                // A bool gives a border of 0 for false and 1 for true.
                if (value is bool)
                {
                    if (!(bool)value)
                        return new System.Windows.Thickness(0);
                    else
                        return new System.Windows.Thickness(1);
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Left is returned, so the other sides of a non-uniform Thickness are lost. Any
            // non-Thickness value gives 0.
            if (value is System.Windows.Thickness)
                return ((System.Windows.Thickness)value).Left;
            else
                return 0;
        }


    }

    public class ByteListByteConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Any unsupported value or target type ends in an empty byte array. Decoding errors for
        /// byte[] input are caught and give that empty array too, while a decode error from
        /// List&lt;byte&gt; input is not caught.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is System.Collections.Generic.List<byte>)
            {
                var v = (System.Collections.Generic.List<byte>)value;
                if (targetType == typeof(ImageSource))
                {
                    var bi = new System.Windows.Media.Imaging.BitmapImage();
                    bi.BeginInit();
                    // The stream wraps a copy of the list's bytes made by ToArray, so later
                    // changes to the list do not reach the image.
                    bi.StreamSource = new System.IO.MemoryStream(v.ToArray(), 0, v.Count);
                    bi.EndInit();
                    return bi;
                }
                else if (targetType == typeof(byte[]))
                    return v.ToArray();
            }
            else if (value is byte[])
            {
                byte[] iB = (byte[])value;
                try
                {

                    if (targetType == typeof(ImageSource))
                    {
                        var bi = new System.Windows.Media.Imaging.BitmapImage();
                        bi.BeginInit();
                        bi.StreamSource = new System.IO.MemoryStream(iB, 0, iB.Length);
                        bi.EndInit();
                        return bi;
                    }
                    else if (targetType == typeof(System.Collections.Generic.List<byte>))
                    {
                        var b = new System.Collections.Generic.List<byte>();
                        b.AddRange(iB);
                        return b;
                    }
                }
                catch (Exception e)
                {

                }
            }
            return new byte[] { };
        }

        /// <summary>
        /// byte[] input always gives a List&lt;byte&gt;, whatever targetType is. List&lt;byte&gt;
        /// input gives byte[] only when byte[] is the target type. Everything else gives an empty
        /// array.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is System.Collections.Generic.List<byte>)
            {
                if (targetType == typeof(byte[]))
                    return ((System.Collections.Generic.List<byte>)value).ToArray();
            }
            else if (value is byte[])
            {
                System.Collections.Generic.List<byte> b = new System.Collections.Generic.List<byte>();
                b.AddRange((byte[])value);
                return b;
            }
            return new byte[] { };
        }
    }

}
