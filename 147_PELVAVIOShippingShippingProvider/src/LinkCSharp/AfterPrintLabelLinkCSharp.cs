/*
 * Registers an after-event script hook for label printing with four script inputs: the shipment
 * under the generic "Object" ID, the ShipmentReply, the label file name as a string, and the
 * LabelPrinter. It matches the before-print-label hook except for its name, event ID and
 * BeforeEvent.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class AfterPrintLabelLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_AFTER_PRINT_LABEL; } }

        public string EventListeningID { get { return "PELVAVIO_AFTER_PRINT_LABEL"; } }

        /// <summary>
        /// False declares that this hook runs after the label is printed.
        /// </summary>
        public bool BeforeEvent { get { return false; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(AfterPrintLabelLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipment";
                prop.ObjectConstantID = "Object";
                prop.ObjectTypeFullName = typeof(Shipment).FullName;
                prop.SubPath = "";

                list.Add(prop);

                // Each entry needs a fresh instance because the list holds references; changing
                // the prior object would also change the shipment entry.
                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "shipmentReply";
                prop.ObjectConstantID = "REPLY_OBJECT";
                prop.ObjectTypeFullName = typeof(ShipmentReply).FullName;
                prop.SubPath = "";

                list.Add(prop);

                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "fileName";
                prop.ObjectConstantID = "FILE_NAME";
                // This is a plain System.String input, so the script receives only the file name
                // text under FILE_NAME.
                prop.ObjectTypeFullName = typeof(string).FullName;
                prop.SubPath = "";
                list.Add(prop);

                prop = new CSharpScriptProperty();
                prop.ObjectCastName = "printer";
                prop.ObjectConstantID = "PRINTER";
                prop.ObjectTypeFullName = typeof(LabelPrinter).FullName;
                prop.SubPath = "";
                list.Add(prop);


                return list.ToArray();
            }
        }
    }
}
