/*
 * Describes a global setting for PDF417 manifest printing with the same shape as the detailed
 * manifest option. Its value is a ManifestPrintOptionType that defaults to Optional, and it is
 * shown on the printing-options tab under its own Key and localized name key.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using Resources = PriraVik.Languages.Resources.Resources;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    public class PDF417ManifestPrintOption : ITNTConfigurationItem
    {
        public string Name { get { return "Manifest Printing - PDF417"; } }

        public string Key { get { return "PELVAVIO_20190723_PDF417ManifestPrintOption"; } }

        /// <summary>
        /// This uses the same enum as the detailed manifest option, so both settings offer the same
        /// set of choices; Type resolves through the System import.
        /// </summary>
        public Type ValueType { get { return typeof(ManifestPrintOptionType);  } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return ManifestPrintOptionType.Optional; } } 

        public bool Encrypted { get { return true; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_PDF417_MANFIEST_PRINT_TYPE"; } }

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
