/*
 * Holds three outbound setting key strings in a static class marked Obsolete, which flags any use
 * of it as deprecated.
 */
using System;

namespace PriraVik.Desktop.Shipping.Models
{
    [Obsolete]
    public static class SettingsKeys
    {
        public const string Outbound_CityStZipEnabled = "CityStZip-3F4D1529C-8E64-7F8C";
        public const string Outbound_LabelFilePrinting = "LabelFilePrt-3F4D1529C-8E64-7F8C";
        public const string Outbound_FilePrintingTimeoutInSeconds = "FilePrtTimeout-3F4D1529C-8E64-7F8C";
    }
}
