/*
 * Registers a hook for a change in a held shipment's edit status, passing one HoldFileShipment as
 * heldShipment with an empty SubPath. Its BeforeEvent getter returns true, and its
 * EventListeningID, MethodName and Name are three different strings, none derived from another.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterHoldFileStatusChanged : ICSharpScriptActionItem
    {
        public bool BeforeEvent => true;

        public string EventListeningID => "after_hold_file_edit_status_comment";

        public string MethodName => "AfterHoldFileEditStatus";

        public string Name => "Shipping: After Hold Shipment Edit Status";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty heldShipmentProperty = new CSharpScriptProperty();
                heldShipmentProperty.ObjectCastName = "heldShipment";
                heldShipmentProperty.ObjectConstantID = "Object";
                // HoldFileShipment is the same type AfterDeleteFromHold passes, so a script body
                // can treat both inputs alike.
                heldShipmentProperty.ObjectTypeFullName = typeof(HoldFileShipment).FullName;
                heldShipmentProperty.SubPath = "";
                returnList.Add(heldShipmentProperty);
                return returnList.ToArray();
            }
        }
    }
}
