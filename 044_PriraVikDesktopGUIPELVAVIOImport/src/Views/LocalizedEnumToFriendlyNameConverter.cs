using PriraVik.BusinessObjects;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Models;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Views
{
    /// <summary>
    /// Takes the value of an enum and will return the friendly name of it
    /// either the name defined as DropDownDisplay or Description or the default value is a fallback
    /// 
    /// Based on this question http://stackoverflow.com/questions/1225116/wpf-binding-enums
    /// </summary>
    [ValueConversion(typeof(Object), typeof(String))]
    public class LocalizedEnumToFriendlyNameConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Tries each source in order: the localized description from EnumHelper, then
        /// DropDownDisplay, then Description, then the value's name. Null gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string localizedDescription = "";
                if (value.GetType().IsEnum)
                {
                    localizedDescription = Models.EnumHelper.GetEnumDescription((Enum)value);
                    // A localized text is used only if it differs from the plain name. If they are
                    // equal, the lookup falls through to the attributes.
                    if (localizedDescription != value.ToString()) return localizedDescription;
                }
                
                // Non-enum values reach this point too. GetField finds a field only when ToString
                // matches a field name, so most values fall back to ToString.
                var fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {

                    var attrs = fi.GetCustomAttributes(false);

                    // no attributes: fall back to the value's name
                    if (attrs.Length == 0)
                        return value.ToString();

                    var type = typeof(DropDownDisplayAttribute);
                    var type2 = typeof(DescriptionAttribute);

                    // 'nodropdown' is passed in for some enums that are passed to User Controls that are drawn without a dropdown until edited
                    // Without this the 'text' and 'decriptiontext' are shown in the list, but the are desxcribed the same way
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (var attr in attrs)
                        {
                            if (attr.GetType() == type2)
                            {
                                if (parameter != null)
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;
                                return ((DescriptionAttribute)attr).Description;
                            }
                        }
                    }
                    else
                    {
                        foreach (var attr in attrs)
                        {
                            if (attr.GetType() == type)
                            {
                                if (parameter != null)
                                {
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value.ToString() + " - " + ((DropDownDisplayAttribute)attr).Name;

                                }
                                return ((DropDownDisplayAttribute)attr).Name;
                            }
                        }

                        // DropDownDisplay wins when both attributes exist; Description is used
                        // only if there is none.
                        foreach (var attr in attrs)
                        {
                            if (attr.GetType() == type2)
                            {
                                if (parameter != null)
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;
                                return ((DescriptionAttribute)attr).Description;
                            }
                        }
                    }
                }
            }

            return value != null ? value.ToString() : String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one-way, so bindings that use it must not write back.
            throw new System.Exception("Can not convert back");
        }
    }
}
