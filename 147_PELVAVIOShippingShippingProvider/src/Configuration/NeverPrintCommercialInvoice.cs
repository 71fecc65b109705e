/*
 * Describes one global boolean setting that is off by default, identified by its fixed Key and
 * shown on the same printing-options tab as the manifest print options.
 */
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    public class NeverPrintCommercialInvoice : ITNTConfigurationItem
    {
        public string Name { get { return "Never Print CI"; } }

        public string Key { get { return "PELVAVIO_20190723_NeverPrintCI"; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        /// <summary>
        /// This is a boxed bool false, so readers must unbox it as bool to match ValueType.
        /// </summary>
        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return true; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_NEVER_PRINT_CI"; } }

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
