/*
 * Declares the script action item for the event before a shipment is edited. It has one variable,
 * shipment, typed by Shipment's FullName under the ID "Object". BeforeEvent returns true.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeEditShipmentLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_EDIT_SHIPMENT"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_EDIT_SHIPMENT; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read builds a new list and entry, so the returned array is never shared
                // between callers.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // MethodName comes from typeof and reads "BeforeEditShipmentLinkCSharp".
            get { return typeof(BeforeEditShipmentLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
