using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    ///<summary> The pause, in milliseconds, between the receivers of a group shipment (editable).
    ///</summary>
    public class GroupShipmentTransactionDelay : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Group Shipment Transaction Delay"; }
        }
        public string Key
        {
            get { return "PELVAVIO_GROUP_SHIPMENT_TRANSACTION_DELAY"; }
        }
        public Type ValueType
        {
            get { return typeof(int); }
        }
        public bool Global
        {
            get { return true; }
        }
        public object DefaultValue
        {
            get { return 0; }
        }
        public bool Encrypted
        {
            get { return false; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_GROUP_SHIPMENT_TRANSACTION_DELAY"; }
        }
        public HiddenValue TextVisible
        {
            get { return HiddenValue.ClearText; }
        }
        public string TabName
        {
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
