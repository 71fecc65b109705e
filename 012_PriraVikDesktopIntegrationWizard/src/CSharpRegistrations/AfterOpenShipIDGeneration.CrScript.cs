/*
 * Registers the hook that follows generation of a shipment ID, handing scripts the new ID as one
 * string named shipmentID. MethodName is AfterShipmentIDCreate, which does not match the class
 * name, and EventListeningID is a third distinct spelling.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterOpenShipIDGeneration : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313";

        public string MethodName => "AfterShipmentIDCreate";

        public string Name => "Shipping: After Create Shipment ID";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentIDProperty = new CSharpScriptProperty();
                shipmentIDProperty.ObjectCastName = "shipmentID";
                shipmentIDProperty.ObjectConstantID = "Object";
                // The ID is described only as System.String; no Shipment object accompanies it.
                shipmentIDProperty.ObjectTypeFullName = typeof(string).FullName;
                shipmentIDProperty.SubPath = "";
                returnList.Add(shipmentIDProperty);

                return returnList.ToArray();
            }
        }
    }
}
