/*
 * Describes a global, unencrypted string setting listed on the Core Features tab.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.BusinessObjects.ConfigurationItems
{
    public class TradingPartnerID : ITNTConfigurationItem
    {
        public string Name { get { return "Trading Partner"; } }
        /// <summary>
        /// Public const, so other code can name this key without an instance. Its value is copied
        /// into every assembly that uses it at build time, so those assemblies must be rebuilt
        /// after a change.
        /// </summary>
        public const string KEY_NAME = "PELVAVIO_20190603_TRADE_PTR";
        public string Key { get { return KEY_NAME; } }
        public Type ValueType { get { return typeof(string); } }
        public bool Global { get { return true; } }
        public object DefaultValue { get { return ""; } }
        public bool Encrypted { get { return false; } }
        public string LocalizedNameKey { get { return "PELVAVIO_Setting_TRADING_PARTNER"; } }
        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }
        public string TabName { get { return Resources.Settings_TabName_CoreFeatures; } }
    }
}
