/*
 * Declares a global boolean setting, off by default, stored unencrypted and shown in clear text.
 * It carries no logic, only fixed values exposed through the ITNTConfigurationItem members, with
 * the tab name taken from the core-features resource.
 */
using System;
using System.ComponentModel.Composition;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class AllowSenderEdit : ITNTConfigurationItem
    {
        public string Name => "Allow Sender Edit in Shipping";

        public string Key => "PELVAVIO_20190910_Allow_Sender_Edit";

        public Type ValueType => typeof(Boolean);

        public bool Global => true;

        /// <summary>
        /// DefaultValue is typed object, so the false here is boxed; it has to stay a bool to agree
        /// with ValueType.
        /// </summary>
        public object DefaultValue => false;

        public bool Encrypted => false;

        public string LocalizedNameKey => "PELVAVIO_Setting_ALLOW_SENDER_EDIT";

        public PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue TextVisible => PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue.ClearText;

        public string TabName
        {
            get { return PriraVik.Languages.Resources.Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
