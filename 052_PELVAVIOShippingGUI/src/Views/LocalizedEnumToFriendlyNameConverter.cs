/*
 * Turns a bound value, usually an enum member, into display text. It first takes EnumHelper's
 * description when that differs from the member name. Otherwise it reads the attributes on the
 * field named by value.ToString() and prefers a DropDownDisplayAttribute name over a
 * DescriptionAttribute text, unless the parameter is NODROPDOWN. The parameter ENUMALSO puts the
 * member name and a dash in front. When nothing matches, ToString() is returned, and null stays
 * null.
 */
using System;
using System.Windows.Data;
using PriraVik.BusinessObjects;
using PriraVik.Languages;
using System.ComponentModel;
using PELVAVIO.Shipping.GUI.Models;
using System.Reflection;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// This converter implements a one way binding to display an enum as a
    /// friendly string.  The reverse is not implemented!
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class LocalizedEnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Method to convert an enum into a friendly string
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter,
               System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                string descriptionValue = "";
                if (value.GetType().IsEnum)
                {
                    descriptionValue = EnumHelper.GetEnumDescription((Enum)value);
                    // A description equal to the member name counts as none, so the attribute
                    // search below still runs.
                    if (descriptionValue != value.ToString())
                        return descriptionValue;
                }
                // For an enum member this finds its declaring field; if no field has that name, fi
                // is null and ToString() is returned.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    object[] attributes = fi.GetCustomAttributes(false);
                    if (attributes.Length == 0)
                    {
                        // do nothing
                    }
                    else
                    {
                        Type dropDownDisplayAttribute = typeof(PriraVik.BusinessObjects.DropDownDisplayAttribute);
                        Type descrtiptionAttribute = typeof(System.ComponentModel.DescriptionAttribute);
                        // The parameter is upper-cased before comparing, so "NoDropDown" also
                        // works; this path ignores DropDownDisplayAttribute and uses only the
                        // Description.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (object att in attributes)
                            {
                                // An exact type match is required, so subclasses of
                                // DescriptionAttribute are not recognised.
                                if (att.GetType() == descrtiptionAttribute)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)att).Description;

                                    return ((System.ComponentModel.DescriptionAttribute)att).Description;

                                }
                            }
                        }

                        else
                        {
                            // A separate, earlier loop lets DropDownDisplayAttribute win even when
                            // a Description comes first in the attribute array.
                            foreach (object att in attributes)
                            {
                                if (att.GetType() == dropDownDisplayAttribute)
                                {

                                    if (parameter != null)
                                    {
                                        // Example: member Ground with DropDownDisplay name "Ground
                                        // Service" and parameter "EnumAlso" gives "Ground - Ground
                                        // Service".
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((DropDownDisplayAttribute)att).Name;
                                    }
                                    return ((DropDownDisplayAttribute)att).Name;

                                }
                            }

                            // Reached only when the field has no DropDownDisplayAttribute.
                            foreach (object att in attributes)
                            {
                                if (att.GetType() == descrtiptionAttribute)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)att).Description;
                                    return ((System.ComponentModel.DescriptionAttribute)att).Description;

                                }
                            }
                        }
                    }
                }
            }
            // Fallback for non-enum values, members without a matching attribute, and NODROPDOWN
            // members lacking a Description.
            return value != null ? value.ToString() : null;
        }

        /// <summary>
        /// Method not implemented
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // Every reverse conversion throws, so bindings using this converter must be one-way.
            throw new Exception("Can not convert back");
        }
    }
}
