using System;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Rating.BusinessObjects.Converters
{
    /// <summary>
    /// Converter which converts enum values to a name defined in a DropDownDisplay attribute.
    /// Obtains the attribute from the object to be converted that provides the value prior to 
    /// attempting to retrieve attributes from the class that is to be convennted.
    /// Falls back to the Description attribute; returns empty string if neither attribute exists
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Lookup order is DropDownDisplay, then Description. Parameter NODROPDOWN skips
        /// DropDownDisplay. ENUMALSO prefixes the member name, e.g. "RateAll - Rate All". Parameter
        /// text is matched case-insensitively.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //if the value is a valid object then attempt to retrieve the DropDownDisplay attribute.
            if (value != null)
            {
                // Only a defined member names a field. Combined flags or undefined numbers, such
                // as 0 for BrokerType, give null and an empty result.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    Object[] enumAttributes = fi.GetCustomAttributes(false);

                    if (enumAttributes.Length > 0)
                    {
                        Type dropAttType =  typeof(DropDownDisplayAttribute);
                        Type descAttType = typeof(System.ComponentModel.DescriptionAttribute);

                        //16Mar2015 - parameter can be used as an override to the default Drop Down Attribute behavior
                        //it is set to the string 'nodropdown' it forces the use of the Description Attrirbute instead
                        //of the Drop Down Attribute

                        if ((parameter != null) && (parameter.ToString().ToUpper() == "NODROPDOWN"))
                        {
                            foreach (object att in enumAttributes)
                            {
                                if (att.GetType() == descAttType)
                                {
                                    if ((parameter != null) && (parameter.ToString().ToUpper() == "ENUMALSO"))
                                    {
                                        return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)att).Description;
                                    }
                                    else if (value.ToString().ToUpper().Contains("SMARTPOST"))
                                    {
                                        //cut the description off right after the registered mark
                                        string description = ((System.ComponentModel.DescriptionAttribute)att).Description;
                                        if (description.ToUpper().Contains("SMARTPOST®"))
                                        {
                                            // Keeps the text through the first ®, e.g. "Ground
                                            // SmartPost® Return" becomes "Ground SmartPost®".
                                            description = description.Substring(0, description.IndexOf("®") + 1);
                                            return description;
                                        }
                                        return ((System.ComponentModel.DescriptionAttribute)att).Description;
                                    }
                                    else
                                        return ((System.ComponentModel.DescriptionAttribute)att).Description;
                                }
                            }
                        }
                        else
                        {
                            foreach (object att in enumAttributes)
                            {
                                // This is an exact type match, so derived attribute types are not
                                // found. This loop finishes before the Description loop, so
                                // DropDownDisplay wins whatever the declaration order.
                                if (att.GetType() == dropAttType)
                                {
                                    if ((parameter != null) && (parameter.ToString().ToUpper() == "ENUMALSO"))
                                    {
                                        return value.ToString() + " - " + ((DropDownDisplayAttribute)att).Name;
                                    }
                                    else
                                        return ((DropDownDisplayAttribute)att).Name;
                                }
                            }

                            foreach (object att in enumAttributes)
                            {
                                if (att.GetType() == descAttType)
                                {
                                    if ((parameter != null) && (parameter.ToString().ToUpper() == "ENUMALSO"))
                                    {
                                        return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)att).Description;
                                    }
                                    else
                                        return ((System.ComponentModel.DescriptionAttribute)att).Description;
                                }
                            }
                        }
                    }
                }
            }
            // This is reached for null, a value with no matching field, or no matching attribute.
            return string.Empty;
        }

        /// <summary>
        /// Bindings using this converter must be one-way, because any write-back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }

    }
}
