/*
 * Registers a before-event script hook for document printing with the same two inputs as the
 * after-print-document hook: the shipment under SHIPMENT_OBJECT and the PrintDocument under the
 * generic "Object" ID.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class BeforePrintDocumentLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_PRINT_DOCUMENT; } }

        public string EventListeningID { get { return "PELVAVIO_BEFORE_PRINT_DOCUMENT"; } }

        /// <summary>
        /// True declares that the hook runs before printing; this flag, together with the name,
        /// event ID and method name, is what sets it apart from the after-print-document hook.
        /// </summary>
        public bool BeforeEvent { get { return true; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(BeforePrintDocumentLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipment";
                prop.ObjectConstantID = "SHIPMENT_OBJECT";
                prop.ObjectTypeFullName = typeof(Shipment).FullName;
                prop.SubPath = "";
                list.Add(prop);

                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "printDocument";
                // In both document-print hooks, the print document rather than the shipment
                // occupies the "Object" slot.
                prop.ObjectConstantID = "Object";
                prop.ObjectTypeFullName = typeof(PrintDocument).FullName;
                prop.SubPath = "";
                list.Add(prop);

                return list.ToArray();
            }
        }

    }
}
