/*
 * A WPF one-way converter that shows an enum value by the text of its Description attribute. It
 * finds the enum field named after the value by reflection. A value with no attributes shows its
 * plain name, and anything that isn't found gives an empty string. ConvertBack always throws.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace PriraVik.DataHelper.Translation
{
    [ValueConversion(typeof(Object), typeof(String))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value,Type targetType,object parameter,CultureInfo culture)
        {
            if (value != null)
            {
                var field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    var customAttributes = field.GetCustomAttributes(false);

                    // A member with no attributes at all shows its name. A member that has
                    // attributes but no DescriptionAttribute falls through to an empty string. The
                    // type check is exact, so subclasses of DescriptionAttribute are not matched.
                    if (customAttributes.Length == 0)
                    { 
                        return value.ToString(); 
                    }

                    var desiredType = typeof(DescriptionAttribute);

                    // The parameter is compared upper-cased, so any casing works. NODROPDOWN and
                    // the default both return only the description. ENUMALSO puts the member name
                    // first, so CaseTypes.UCase gives UCase - Upper Case.
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (var item in customAttributes)
                        {
                            if (item.GetType() == desiredType)
                            {

                                return ((DescriptionAttribute)item).Description;

                            }
                        }
                    }
                    else
                    { 
                        foreach (var item in customAttributes)
                        {
                            if (item.GetType() == desiredType)
                            {
                                if(parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                {
                                    return value.ToString()+" - "+((DescriptionAttribute)item).Description;
                                }
                                return ((DescriptionAttribute)item).Description;
                                
                            }
                        }
                    }
                }
                
            }

            return String.Empty;
        }

        public object ConvertBack(Object value, Type TargetType, object parameter, CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
     
}
