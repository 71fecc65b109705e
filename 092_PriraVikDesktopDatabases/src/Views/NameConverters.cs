/*
 * One-way WPF value converter that builds display text for two record types. An FSMSServer or a
 * WebServicesUserCredentials shows "Select" when it has no DatabaseID or its name or account is
 * "None", and otherwise shows a composed label.
 */
using System;
using System.Windows;
using System.Windows.Data;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Databases.Views
{
    public class NameConverters: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null becomes an empty string rather than null, so the bound text shows nothing.
            if (value == null)
                return "";
            else if (value.GetType() == typeof(FSMSServer))
            {
                FSMSServer db = (FSMSServer)value;
                // For example, Name "db1" with Address "srv" and a DatabaseID gives "db1 - Host:
                // srv".
                if (!db.DatabaseID.HasValue || db.Name == "None")
                    return "Select";
                else
                    return db.Name + " - Host: " + db.Address;
            }
            else if (value.GetType() == typeof(WebServicesUserCredentials))
            {
                WebServicesUserCredentials wuc = (WebServicesUserCredentials)value;
                if (!wuc.DatabaseID.HasValue || wuc.Account == "None")
                    return "Select";
                else
                    return wuc.Account + " - Meter " + wuc.Meter + " " + wuc.Server.ToString();
            }
            // Types are compared exactly, so a subclass of either type, like any other type, also
            // gets an empty string.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
