/*
 * Registers the after-delete-from-hold hook with a single input descriptor for a HoldFileShipment
 * named shipment. Its EventListeningID is written in lower case, unlike the Shipping_ prefixed IDs
 * of most hooks, and the descriptor's SubPath is an empty string.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterDeleteFromHold : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "after_delete_from_hold_event";

        public string MethodName => "AfterDeleteFromHold";

        public string Name => "Shipping: After Delete From Hold";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                shipmentProperty.ObjectTypeFullName = typeof(HoldFileShipment).FullName;
                // Every registration in this set that passes just one object leaves SubPath empty;
                // those with several inputs give each entry its own name.
                shipmentProperty.SubPath = "";
                returnList.Add(shipmentProperty);
                return returnList.ToArray();
            }
        }
    }
}
