using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Converts an Enum to its Friendly name
    /// </summary>
    [ValueConversion(typeof(System.Object), typeof(System.String))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value" type="object">
        /// <para>
        /// The value produced by the binding source.
        /// </para>
        /// </param>
        /// <param name="targetType" type="Type">
        /// <para>
        /// The type of the binding target property.
        /// </para>
        /// </param>
        /// <param name="parameter" type="object">
        /// <para>
        /// The converter parameter to use.
        /// </para>
        /// </param>
        /// <param name="culture" type="CultureInfo">
        /// <para>
        /// The culture to use in the converter.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </para>
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value falls through to the empty string at the end of the method.
            if (value != null)
            {
                //Get a FieldInfo object that represents the field of the
                //specified enum
                FieldInfo fieldInfo = value.GetType().GetField(value.ToString());

                // GetField returns null when the value's text is not the name of a single field,
                // for example a combined flags value such as "A, B" or a value that is not an
                // enum; the result is then the empty string.
                if (fieldInfo != null)
                {
                    //Get all of the custom attributes on the field
                    object[] attributes = fieldInfo.GetCustomAttributes(false);

                    // If there are no attributes, then just return the name
                    // of the enum field as a string
                    if (attributes.Length == 0)
                    {
                        // An enum field with no attributes at all shows its own name, for example
                        // Pending becomes "Pending".
                        return value.ToString();
                    }

                    //DescripttionAttribute type
                    Type DescriptionAttributeType = typeof(DescriptionAttribute);

                    // The parameter is compared after upper-casing, so "NoDropDown" matches as
                    // well. Both branches then search for a DescriptionAttribute, and the first
                    // one found decides the result.
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (object attribute in attributes)
                        {
                            // The check is for the exact type, so a class derived from
                            // DescriptionAttribute is not matched. If the field has attributes but
                            // none is a DescriptionAttribute, the result is the empty string, not
                            // the name.
                            if (attribute.GetType() == DescriptionAttributeType)
                            {
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                {
                                    return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                }
                                else
                                {
                                    return ((DescriptionAttribute)attribute).Description;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (object attribute in attributes)
                        {
                            if (attribute.GetType() == DescriptionAttributeType)
                            {
                                // With the parameter ENUMALSO, a field Ready whose description is
                                // "Ready to ship" becomes "Ready - Ready to ship".
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                {
                                    return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                }
                                else
                                {
                                    // Without ENUMALSO only the description text is shown.
                                    return ((DescriptionAttribute)attribute).Description;
                                }
                            }
                        }
                    }
                }
            
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value" type="object">
        /// <para>
        /// The value that is produced by the binding target.
        /// </para>
        /// </param>
        /// <param name="targetType" type="Type">
        /// <para>
        /// The type to convert to.
        /// </para>
        /// </param>
        /// <param name="parameter" type="object">
        /// <para>
        /// The converter parameter to use.
        /// </para>
        /// </param>
        /// <param name="culture" type="CultureInfo">
        /// <para>
        /// The culture to use in the converter.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </para>
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                     
            // Any binding that tries to write back through this converter fails, so it must only
            // be used in OneWay bindings.
            throw new Exception("Can not convert back");
        }
    }
}
