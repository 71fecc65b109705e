/*
 * Turns a user's permission object into a bool "enabled" value for WPF bindings, looked up by a
 * key name passed as the converter parameter.
 */
using System;
using System.Windows.Data;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using System.Linq;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// return security settings
    /// </summary>
    public class UserSecurityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(targetType == typeof(bool))
            {
                if (value is IUserSecurityPermissions)
                    {
                    var item = (IUserSecurityPermissions)value;
                        if (parameter == null || !(parameter is string))
                            return true;
                        var parameterName = (string)parameter;
                        // Only a single exact match counts: a key with no entries or with
                        // duplicate entries falls through and the item stays enabled.
                        if (item.SecuredItems.Count(k => k.KeyName == parameterName) == 1)
                        {
                            var securedItem = item.SecuredItems.Single(k => k.KeyName == parameterName);
                                return !securedItem.IsDiabled;
                        }

                    return true;
                }
            }
            // Any target type other than bool, or a value that is not a permission object, yields
            // null.
            return null;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
