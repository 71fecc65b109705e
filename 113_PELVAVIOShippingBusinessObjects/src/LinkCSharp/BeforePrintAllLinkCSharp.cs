/*
 * Declares the script action item for the event before printing all. It has one variable,
 * shipment, typed by Shipment's FullName under the ID "Object". BeforeEvent returns true, and the
 * display name is looked up in Resources.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforePrintAllLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_PRINT_ALL"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_PRINT_ALL; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A fresh list and entry are built per read, so callers cannot change what later
                // reads return.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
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
            // MethodName reads "BeforePrintAllLinkCSharp", following the class name through
            // typeof.
            get { return typeof(BeforePrintAllLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
