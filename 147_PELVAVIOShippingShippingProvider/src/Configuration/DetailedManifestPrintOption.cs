/*
 * Describes one global setting whose value is a ManifestPrintOptionType defaulting to Optional. It
 * is stored under a fixed Key and shown on the printing-options settings tab, with its display
 * name looked up through LocalizedNameKey.
 */
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    public class DetailedManifestPrintOption : ITNTConfigurationItem
    {
        public string Name { get { return "Manifest Printing - Detailed"; } }

        public string Key { get { return "PELVAVIO_20190723_DetailedManifestPrintOption"; } }

        public System.Type ValueType { get { return typeof(ManifestPrintOptionType); } }

        public bool Global { get { return true; } }

        /// <summary>
        /// This is a boxed enum value, so whatever reads it must unbox it as
        /// ManifestPrintOptionType to match ValueType.
        /// </summary>
        public object DefaultValue { get { return ManifestPrintOptionType.Optional; } }

        public bool Encrypted { get { return true; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_DETAILED_MANIFEST_PRINT_OPTION"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName
        {
            get
            {
                return Resources.Settings_TabName_PrintingOptions;
            }
        }
    }
}
