/*
 * Turns an enum value into display text for one-way WPF bindings by reading the attributes
 * declared on the enum member's field. By default it prefers the Name of a
 * DropDownDisplayAttribute and falls back to a DescriptionAttribute's Description. The converter
 * parameter "NODROPDOWN" limits the lookup to DescriptionAttribute, and "ENUMALSO" puts the enum's
 * own name and " - " in front of the text. A value without a matching attribute yields an empty
 * string, and converting back throws.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Converte
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Data;

    /// <summary>
    /// Converts an Enum to a display name that is stored in the DropDownDisplayAttribute.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        #region Object Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // An enum value formats to its member name, so this finds the field that declares
                // it. A combined flags value such as "A, B" or an undefined number like "5"
                // matches no field, and the result is empty.
                FieldInfo field = value.GetType().GetField(value.ToString());

                if (field != null)
                {
                    object[] customAttributes = field.GetCustomAttributes(false);

                    if (customAttributes.Length == 0)
                    {
                    }
                    else
                    {
                        Type dropdownAttribute = typeof(PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute);
                        Type descriptionAttribute = typeof(global::System.ComponentModel.DescriptionAttribute);

                        // ToUpper makes the parameter match regardless of case, so "noDropDown"
                        // also selects this branch.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (object currentAttribute in customAttributes)
                            {
                                // Attributes are matched by exact type, so a subclass of
                                // DescriptionAttribute is not picked up.
                                if (currentAttribute.GetType() == descriptionAttribute)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((global::System.ComponentModel.DescriptionAttribute)currentAttribute).Description;

                                    return ((global::System.ComponentModel.DescriptionAttribute)currentAttribute).Description;
                                }
                            }
                        }
                        else
                        {
                            // The two separate passes give DropDownDisplayAttribute priority
                            // whatever order the attributes are declared in. A field with both
                            // attributes returns the dropdown Name.
                            foreach (object currentAttribute in customAttributes)
                            {
                                if (currentAttribute.GetType() == dropdownAttribute)
                                {
                                    if (parameter != null)
                                    {
                                        // For member Express with a dropdown Name of "Fast" and
                                        // the parameter "EnumAlso", this returns "Express - Fast".
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute)currentAttribute).Name;
                                    }

                                    return ((PriraVik.BusinessObjects.Shipping.DropDownDisplayAttribute)currentAttribute).Name;
                                }
                            }

                            foreach (object currentAttribute in customAttributes)
                            {
                                if (currentAttribute.GetType() == descriptionAttribute)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return value.ToString() + " - " + ((global::System.ComponentModel.DescriptionAttribute)currentAttribute).Description;

                                    return ((global::System.ComponentModel.DescriptionAttribute)currentAttribute).Description;
                                }
                            }
                        }
                    }
                }
            }

            // This is reached for null, for a value with no attributes, or for no matching
            // attribute, so the bound control shows blank text.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {            
           // Bindings using this converter must be one-way, because a two-way binding throws when
           // the target pushes a value back.
           throw new Exception("Can not convert back");
        }

        #endregion
    }
}
