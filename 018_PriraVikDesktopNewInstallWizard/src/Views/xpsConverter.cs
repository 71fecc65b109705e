/*
 * Turns a bound file path into the fixed document sequence of the XPS package at that path. A
 * non-string value, or a path to no existing file, gives null, and ConvertBack always returns
 * null.
 */
using System;
using System.Windows.Data;
using System.Windows.Xps.Packaging;
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    public class xpsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                      System.Globalization.CultureInfo culture)
        {
            if (value is string && File.Exists((string)value))
            {
                // The package is opened read-only. The sequence returned below reads its pages
                // from this package.
                XpsDocument xps = new XpsDocument((string)value, FileAccess.Read);
                return xps.GetFixedDocumentSequence();
            }
            else
            {
                return null;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
