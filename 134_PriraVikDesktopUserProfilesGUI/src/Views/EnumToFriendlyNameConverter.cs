/*
 * Turns a value, normally an enum member, into display text read from attributes on the field
 * named by the value's ToString. By default, a drop-down display attribute type resolved by name
 * takes priority and supplies its Name property, with DescriptionAttribute as the fallback. The
 * parameter "NODROPDOWN" limits it to DescriptionAttribute. The parameter "ENUMALSO" puts the
 * member name in front: member Small with description "Small box" gives "Small - Small box".
 * Parameters are compared after ToUpper, so case does not matter.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {

                // A null value, a text with no matching public field (such as a combined flags
                // value), or a field with no attributes gives an empty string.
                var memInfo = value.GetType().GetField(value.ToString());
                if (memInfo != null)
                {
                    var attributes = memInfo.GetCustomAttributes(false);
                    if (attributes.Length > 0)
                    {
                        string dropdownshipAssemblyName = "PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute";
                        // The type is resolved from its full name at run time. If it cannot be
                        // found, only DescriptionAttribute is checked.
                        Type typeExists = PriraVik.Client.Infrastructure.GetTypes.ReturnType(dropdownshipAssemblyName);
                        Type descriptionType = typeof(DescriptionAttribute);
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (var desc in attributes)
                            {
                                if (desc.GetType() == descriptionType)
                                {
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value.ToString() + " - " + ((DescriptionAttribute)desc).Description;
                                    else
                                        return ((DescriptionAttribute)desc).Description;
                                }
                            }
                        }
                        else
                        {
                            // The first drop-down attribute found returns at once. If its Name
                            // property cannot be read, the member name alone is returned, whether
                            // or not ENUMALSO is given.
                            foreach (var att in attributes)
                            {
                                if (typeExists != null)
                                {
                                    if (att.GetType() == typeExists)
                                    {
                                        if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                        {
                                            var results =  value.ToString();
                                            try
                                            {
                                                results = results + " - " + att.GetType().GetProperty("Name").GetValue(att, null).ToString();
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            return results;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                return att.GetType().GetProperty("Name").GetValue(att, null).ToString();
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                            return value.ToString();
                                        }
                                    }
                                }
                            }
                            // Reached only when no drop-down attribute matched; the first
                            // DescriptionAttribute supplies the text.
                            foreach (var att in attributes)
                            {
                                if (att.GetType() == descriptionType)
                                {
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value.ToString() + " - " + ((DescriptionAttribute)att).Description;
                                    else
                                        return ((DescriptionAttribute)att).Description;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// The converter only works one way; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
}
