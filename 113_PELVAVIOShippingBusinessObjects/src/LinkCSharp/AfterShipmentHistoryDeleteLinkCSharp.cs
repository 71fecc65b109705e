/*
 * Declares the script action item for the event after a shipment history entry is deleted. Its
 * single variable is cast as shipment, but its declared type is ShipmentWriteBackInformation
 * rather than Shipment. BeforeEvent returns false.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterShipmentHistoryDeleteLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE"; }
        }

        public string Name
        {
            // The display name is read from Resources on each access, while the event ID above
            // stays a fixed string.
            get { return Resources.Link_Event_AFTER_SHIPMENT_HISTORY_DELETE ; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(ShipmentWriteBackInformation).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // MethodName reads "AfterShipmentHistoryDeleteLinkCSharp" and follows the class name
            // through typeof.
            get { return typeof(AfterShipmentHistoryDeleteLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
