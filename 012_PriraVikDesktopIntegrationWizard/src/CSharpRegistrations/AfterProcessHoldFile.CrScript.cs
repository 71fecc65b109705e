/*
 * Registers the after-process-hold-file hook, passing one Shipment named shipment with an empty
 * SubPath. AfterDeleteFromHold and AfterHoldFileStatusChanged pass a HoldFileShipment, but this
 * hook passes a full Shipment. Its EventListeningID uses the lower-case style of the other hold
 * hooks.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterProcessHoldFile : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "after_process_from_hold_20150319";

        public string MethodName => "AfterProcessHoldFile";

        public string Name => "Shipping: After Process Hold Shipment";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Properties is rebuilt on each call, so callers can change the returned array
                // freely.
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
