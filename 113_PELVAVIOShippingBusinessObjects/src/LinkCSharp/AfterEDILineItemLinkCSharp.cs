/*
 * Declares the script action item for the event after an EDI line is created. It exposes two
 * variables: the shipment under "Object" and the line itself, typed as a string, under
 * "EDI_LINE_ITEM". BeforeEvent returns false.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterEDILineItemLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_CREATE_EDI_LINE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_CREATE_EDI_LINE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // The array keeps insertion order: index 0 is the shipment entry and index 1 is
                // the EDI line entry.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                property.SubPath = "";
                properties.Add(property);

                // A fresh instance is needed here. Reusing the first object would leave both slots
                // holding the same entry with the ediLine values.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "ediLine";
                property.ObjectConstantID = "EDI_LINE_ITEM";
                // typeof(string).FullName gives "System.String", so the line is declared as plain
                // text, not as a structured type.
                property.ObjectTypeFullName = typeof(string).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterEDILineItemLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
