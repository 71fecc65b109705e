using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Views
{
    /// <summary>
    /// A IValueConverter that is used for enumerations that have the [Description()] attribute 
    /// assigned for description strings.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter {
        /// <summary>
        /// Converts an enumeration that has the [Description("description")] attribute attached into a
        /// string of the description.
        /// </summary>
        /// <param name="value">The enumeration that is being converted on.</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Null returns an empty string. So does a value whose ToString is not a field name,
            // such as a combined flags value.
            if (value != null)
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null) {
                    object[] attributes = fi.GetCustomAttributes(false);
                    Type attributeType = typeof(DescriptionAttribute);
                    // Parameters are compared without regard to case. "ENUMALSO" gives "Name -
                    // Description". A field with no Description attribute gives an empty string,
                    // not its name.
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (object attribute in attributes)
                        {
                            if (attribute.GetType() == attributeType)
                            {
                                if (parameter != null)
                                    if (parameter.ToString().ToUpper() == "ENUMALSO") return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                return ((DescriptionAttribute)attribute).Description;
                            }                            
                        }
                    }
                    else
                        foreach (object attribute in attributes)
                        {
                            if (attribute.GetType() == attributeType)
                            {
                                if (parameter != null)
                                    if(parameter.ToString().ToUpper() == "ENUMALSO") return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                return ((DescriptionAttribute)attribute).Description;
                            }
                        }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// You can not convert back through this Converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The converter works in one direction only. Any binding that writes back through it
            // throws.
            throw new Exception("Can not convert back");
        }
    }
}
