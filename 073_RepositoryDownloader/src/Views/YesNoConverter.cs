/*
 * Two converters turn a bool into display text and text back into a bool, YesNoConverter using
 * "Yes"/"No" and OnOffConverter using "On"/"Off". Each one picks its direction from targetType
 * rather than from which method is called, and Convert and ConvertBack share the same body, so
 * either method handles both directions.
 */
using System;
using System.Windows.Data;

namespace RepositoryDownloader.Views
{
    public class YesNoConverter : IValueConverter
    {
        public System.Object Convert(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            // The type match is exact: a target typed as object or as a nullable bool matches
            // neither branch and gets null.
            if (targetType == typeof(string))
            {
                // A non-bool value, including null, gives an empty string rather than null.
                if (value is bool)
                {
                    if ((bool)value == true)
                        return "Yes";
                    else
                        return "No";
                }
                else
                    return "";
            }
            else if (targetType == typeof(bool))
            {
                if (value is string)
                {
                    // The comparison is case-insensitive through ToUpper, and anything other than
                    // yes is false: "yes" gives true, while "No" or "maybe" give false.
                    if (value.ToString().ToUpper() == "YES")
                        return true;
                    else
                        return false;
                }
            }
            // Also reached when the target is bool but the value is not a string.
            return null;
        }

        /// <summary>
        /// Mirrors Convert exactly; when a two-way binding pushes text back to a bool source,
        /// targetType is bool, so "Yes" becomes true.
        /// </summary>
        public System.Object ConvertBack(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                if (value is bool)
                {
                    if ((bool)value == true)
                        return "Yes";
                    else
                        return "No";
                }
                else
                    return "";
            }
            else if (targetType == typeof(bool))
            {
                if (value is string)
                {
                    if (value.ToString().ToUpper() == "YES")
                        return true;
                    else
                        return false;
                }
            }
            return null;
        }

    }
    public class OnOffConverter : IValueConverter
    {
        public System.Object Convert(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                if (value is bool)
                {
                    if ((bool)value == true)
                        return "On";
                    else
                        return "Off";
                }
                else
                    return "";
            }
            else if (targetType == typeof(bool))
            {
                if (value is string)
                {
                    // "on" in any case gives true; "off", "yes" or an empty string all give false.
                    if (value.ToString().ToUpper() == "ON")
                        return true;
                    else
                        return false;
                }

            }
            // Null for any other target type, or for a bool target with a non-string value.
            return null;
        }

        public System.Object ConvertBack(System.Object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                if (value is bool)
                {
                    if ((bool)value == true)
                        return "On";
                    else
                        return "Off";
                }
                else
                    return "";
            }
            else if (targetType == typeof(bool))
            {
                if (value is string)
                {
                    if (value.ToString().ToUpper() == "ON")
                        return true;
                    else
                        return false;
                }

            }
            return null;
        }
    }
}
