/*
 * Turns a TrackReply bound from the UI into a status icon. The reply's status code and flags are
 * tested in a fixed order, and the first match picks one of five PNG resources compiled into this
 * assembly, loaded through a pack URI. Any value other than a TrackReply yields null, and the
 * conversion runs one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;
using PriraVik.BusinessObjects.Tracking;
using System.Reflection;

namespace PriraVik.Desktop.Tracking.Views
{
    public class ImageConverter : IValueConverter
    {
        /// <summary>
        /// Checks run in this order: a status code containing "success" in any case, then "error",
        /// then a ServiceType of SHIPMENT NOT FOUND, then Delivered, then an exact "OC" code, then
        /// HasExceptions, and otherwise the in-transit icon. Example: code "Success" with
        /// HasExceptions true lowercases to "success" and shows Delivered.png, not Exception.png.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is TrackReply)
            {                
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                // status images
                string green = @"Views/Images/Delivered.png";
                string orange = @"Views/Images/Exception.png";
                string blue = @"Views/Images/InTransit.png";
                string white = @"Views/Images/Uploaded.png";
                string red = @"Views/Images/Error.png";
                TrackReply tr = (TrackReply)value;

                if (tr != null)
                {
                    if (tr.Status != null && tr.Status.EventCode.ToLower().Contains("success"))
                    {
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + green, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
	                }
                    // This is not chained with else to the check above, but that check returns, so
                    // this test runs only when the code did not contain "success".
                    if (tr.Status != null && tr.Status.EventCode.ToLower().Contains("error"))
                    {
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + red, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                    else if (tr.ServiceType.ToUpper() == "SHIPMENT NOT FOUND")
                    {
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + red, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                    else if (tr.Delivered == true)
                    {
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + green, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                    else if (tr.Status != null && tr.Status.EventCode == "OC")
                    {
                        // The OC test is case-sensitive, unlike the success and error tests. A
                        // delivered reply with code OC has already returned the Delivered image
                        // above.
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + white, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                    else if (tr.HasExceptions == true)
                    {
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + orange, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                    else
                    {
                        // Reached only when the reply is not an error, not found, delivered, coded
                        // OC or flagged with exceptions, so InTransit.png is shown.
                        Uri uri1 = new Uri("pack://application:,,,/" + assemblyName + ";component/" + blue, UriKind.RelativeOrAbsolute);
                        return BitmapFrame.Create(uri1);
                    }
                }                
            }
            // Null or non-TrackReply values produce no image.
            return null; 
        }

        /// <summary>
        /// Always returns null, so the converter supports only source-to-target conversion.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
