/*
 * Declares a global boolean setting, off by default and held in clear text without encryption,
 * that is grouped under the printing-options tab rather than core features.
 */
using System;
using System.ComponentModel.Composition;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class DoNotPrintRalriNiaCI : ITNTConfigurationItem
    {
        public string Name => "Do Not Print Ralrinia CI";

        public string Key => "PELVAVIO_20200407_NO_RALRINIA_CI";

        public Type ValueType => typeof(Boolean);

        public bool Global => true;

        public object DefaultValue => false;

        public bool Encrypted => false;

        public string LocalizedNameKey => "PELVAVIO_Setting_DO_NOT_PRINT_RALRINIA_CI";

        public PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue TextVisible => PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue.ClearText;

        public string TabName
        {
            // The tab name comes from the printing-options resource, reached through the languages
            // using directive rather than a fully qualified name.
            get { return Resources.Settings_TabName_PrintingOptions; }
        }
    }
}
