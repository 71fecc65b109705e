/*
 * Registers the after-sent-to-hold hook with one Shipment input named shipment and an empty
 * SubPath. Its descriptor list is the same as AfterProcessHoldFile's, so only the identity strings
 * tell the two apart.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterSentToHold : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "after_sent_to_hold_20150319";

        /// <summary>
        /// MethodName ends in File although the class name does not; the string, not the class
        /// name, is what the registration exposes.
        /// </summary>
        public string MethodName => "AfterSentToHoldFile";

        public string Name => "Shipping: After Shipment Send To Hold";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                shipmentProperty.ObjectTypeFullName = typeof(Shipment).FullName;
                shipmentProperty.SubPath = "";
                returnList.Add(shipmentProperty);
                return returnList.ToArray();
            }
        }
    }
}
