/*
 * Declares the script action item for the event before an EDI line is created. It exposes only the
 * shipment under "Object" and has no "EDI_LINE_ITEM" entry. BeforeEvent returns true.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeEDILineItemLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get {  return "PELVAVIO_BEFORE_CREATE_EDI_LINE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_CREATE_EDI_LINE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built per read and returned as an array with one element.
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
            // MethodName reads "BeforeEDILineItemLinkCSharp" through typeof and tracks any class
            // rename.
            get { return typeof(BeforeEDILineItemLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
