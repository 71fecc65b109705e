/*
 * Registers an after-event script hook for document printing that gives a script the shipment and
 * the PrintDocument. Each input is described by its variable name, supply ID and full type name.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class AfterPrintDocumentLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_AFTER_PRINT_DOCUMENT; } }

        public string EventListeningID { get { return "PELVAVIO_AFTER_PRINT_DOCUMENT"; } }

        public bool BeforeEvent { get { return false; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(AfterPrintDocumentLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
               List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipment";
                // The shipment has its own SHIPMENT_OBJECT ID here because the generic "Object"
                // slot holds the print document, the reverse of the label and create-document
                // hooks.
                prop.ObjectConstantID = "SHIPMENT_OBJECT";
                prop.ObjectTypeFullName = typeof(Shipment).FullName;
                prop.SubPath = "";
                list.Add(prop);

                // The same variable is reassigned to a new instance; changing the earlier instance
                // instead would alter the entry already in the list.
                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "printDocument";
                prop.ObjectConstantID = "Object";
                prop.ObjectTypeFullName = typeof(PrintDocument).FullName;
                prop.SubPath = "";
                list.Add(prop);

                return list.ToArray();
            }
        }

    }
}
