/*
 * Registers a before-event script hook for label printing with four script inputs, in order:
 * shipment, shipment reply, label file name and label printer. Each input carries its variable
 * name, supply ID and full type name.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class BeforePrintLabelLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_PRINT_LABEL; } }

        public string EventListeningID { get { return "PELVAVIO_BEFORE_PRINT_LABEL"; } }

        /// <summary>
        /// True marks this as the before-print-label hook; its inputs match the after-print-label
        /// hook exactly.
        /// </summary>
        public bool BeforeEvent { get { return true; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(BeforePrintLabelLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();
                
                CSharpScriptProperty prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipment";
                // The shipment takes the generic "Object" ID, while the reply, file name and
                // printer each use their own ID.
                prop.ObjectConstantID = "Object";
                prop.ObjectTypeFullName = typeof(Shipment).FullName;
                prop.SubPath = "";
                list.Add(prop);

                // A new instance is assigned before each group of field writes, so the shipment
                // entry already added stays unchanged.
                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipmentReply";
                prop.ObjectConstantID = "REPLY_OBJECT";
                prop.ObjectTypeFullName = typeof(ShipmentReply).FullName;
                prop.SubPath = "";
                list.Add(prop);

                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "fileName";
                prop.ObjectConstantID = "FILE_NAME";
                prop.ObjectTypeFullName = typeof(string).FullName;
                prop.SubPath = "";
                list.Add(prop);

                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "printer";
                prop.ObjectConstantID = "PRINTER";
                prop.ObjectTypeFullName = typeof(LabelPrinter).FullName;
                prop.SubPath = "";
                list.Add(prop);

                
                // The array is rebuilt on every read.
                return list.ToArray();
            }
        }
    }
}
