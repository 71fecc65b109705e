/*
 * Declares the script action item for the event after a shipment is saved. It has one variable,
 * shipment, typed by Shipment's FullName under the ID "Object". BeforeEvent returns false, and the
 * display name is looked up in Resources.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterSaveShipmentLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_SAVE_SHIPMENT"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_SAVE_SHIPMENT; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built on each read and turned into an array with one element.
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
            // MethodName is taken from typeof, so it reads "AfterSaveShipmentLinkCSharp" and
            // tracks any class rename.
            get { return typeof(AfterSaveShipmentLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
