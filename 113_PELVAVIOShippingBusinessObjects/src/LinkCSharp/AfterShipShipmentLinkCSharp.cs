/*
 * Declares the script action item for the event after a shipment is shipped. It exposes three
 * variables: the shipment, the IDs of packages to print, and the shipment reply. Their constant
 * IDs are "Object", "PACKAGES_TO_PRINT" and "REPLY_OBJECT", and the array keeps that order.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterShipShipmentLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_SHIP_SHIPMENT"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_SHIP_SHIPMENT; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                // Unlike the other two entries, this one sets SubPath to "Shipment" rather than to
                // an empty string.
                property.SubPath = "Shipment";
                properties.Add(property);

                property = new CSharpScriptProperty();
                property.ObjectCastName = "packageIDsToPrint";
                property.ObjectConstantID = "PACKAGES_TO_PRINT";
                // The type here is the literal "List<string>", not a FullName from typeof. typeof
                // would give the longer runtime generic name beginning
                // "System.Collections.Generic.List`1".
                property.ObjectTypeFullName = "List<string>";
                property.SubPath = "";
                properties.Add(property);

                property = new CSharpScriptProperty();
                property.ObjectCastName = "shipmentReply";
                property.ObjectConstantID = "REPLY_OBJECT";
                // Taking ShipmentReply's FullName ties this entry to that type, so a rename or
                // namespace move changes the stored string with it.
                property.ObjectTypeFullName = typeof(ShipmentReply).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterShipShipmentLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
