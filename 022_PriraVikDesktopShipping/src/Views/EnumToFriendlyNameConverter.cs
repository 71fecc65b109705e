namespace PriraVik.Desktop.Shipping.Views
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using PriraVik.BusinessObjects.Shipping;
    using System.Reflection;

    /// <summary>
    /// Return an expression's Friendly name from its custom attributes if there is one.
    /// If no Friendly name exists in custom attributes, return an empty string.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        /// <summary>
        /// Return the Friendly Name from the custom attributes collection.
        /// </summary>
        /// <param name="value">the enumeration value</param>
        /// <param name="targetType">not needed here.</param>
        /// <param name="parameter">string, two possible values : "EnumAlso" and "NoDropDown"
        /// </param>
        /// <remarks>
        /// For NoDropDown, the logic calls for Description in preference to DropDownDisplayAttribute
        /// </remarks>
        /// <param name="culture">not needed.</param>
        /// <returns>the friendly name or an empty string.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns an empty string for null, for values whose ToString names no field, and for
            // fields without a matching attribute.
            FieldInfo fieldInfo;
            if (value != null)
            {
                // An undefined enum value or a flags combination gives a number or "A, B" from
                // ToString, so no field is found.
                fieldInfo = value.GetType().GetField(value.ToString());
                if (fieldInfo != null)
                {
                    object[] CustomAttributes = fieldInfo.GetCustomAttributes(false);
                    if (CustomAttributes.Length == 0)
                    {
                    }
                    else
                    {
                        // got here because there is at least one custom attribute from the set of all the possible values to fiind
                        Type DisplayAttributes = typeof(PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute);
                        Type Descriptors = typeof(System.ComponentModel.DescriptionAttribute);

                        // The parameter is matched case-insensitively. With NoDropDown only
                        // DescriptionAttribute is read, and DropDownDisplayAttribute is ignored
                        // even when present.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (var item in CustomAttributes)
                            {
                                // here the logic for the Description attribute - returning a different fiendly name
                                if (item.GetType() == Descriptors)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)item).Description;
                                    }
                                    return ((System.ComponentModel.DescriptionAttribute)item).Description;
                                }
                            }
                        }
                        else
                        {
                            // DropDownDisplayAttribute wins over DescriptionAttribute when a field
                            // carries both, and the first match in the attribute array is the one
                            // returned.
                            foreach (var item in CustomAttributes)
                            {
                                // The exact type is compared, so a subclass of either attribute
                                // never matches.
                                if (item.GetType() == DisplayAttributes)
                                {
                                    if (parameter != null)
                                    {
                                        // EnumAlso prefixes the member name: member Air with Name
                                        // "By air" gives "Air - By air".
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute)item).Name;
                                    }
                                    return ((PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute)item).Name;
                                }
                            }

                            // Reached only when no DropDownDisplayAttribute is on the field.
                            foreach (var item in CustomAttributes)
                            {
                                if (item.GetType() == Descriptors)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((System.ComponentModel.DescriptionAttribute)item).Description;
                                    }
                                    return ((System.ComponentModel.DescriptionAttribute)item).Description;

                                }
                            }
                        }
                        // at this point there was no attribute found for the Enum
                    }
                }
            }
            return string.Empty;

        }

        /// <summary>
        /// One-way only. A two-way binding throws as soon as the target pushes a value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
}
