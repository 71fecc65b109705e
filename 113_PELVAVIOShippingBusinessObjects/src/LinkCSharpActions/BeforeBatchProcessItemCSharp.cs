/*
 * Describes the C# script item for the before-batch-process-item event: a fixed listening ID, a
 * localized name, the class name as the method name, and one script property that exposes a
 * Shipment under the cast name "shipment".
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions
{
    public class BeforeBatchProcessItemCSharp : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            // Returns true, where the after-batch item returns false.
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_BATCH_PROCESS_ITEM"; }
        }

        public string Name
        {
            get
            {
                return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_BATCH_PROCESS_ITEM;
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read builds a fresh one-element array. The SubPath is empty, so the whole
                // object is exposed rather than one of its properties.
                List<CSharpScriptProperty> props = new List<CSharpScriptProperty>();
                CSharpScriptProperty CSScript1 = new CSharpScriptProperty();
                CSScript1.ObjectCastName = "shipment";
                CSScript1.ObjectConstantID = "Object";
                CSScript1.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                CSScript1.SubPath = "";
                props.Add(CSScript1);
                return props.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(BeforeBatchProcessItemCSharp).Name; }
        }
    }
}
