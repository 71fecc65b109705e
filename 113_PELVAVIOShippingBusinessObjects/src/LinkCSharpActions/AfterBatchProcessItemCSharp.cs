/*
 * Describes the C# script item for the after-batch-process-item event: a fixed listening ID, a
 * localized name, the class name as the method name, and one script property that exposes a
 * ShipmentReply under the cast name "reply".
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions
{
    public class AfterBatchProcessItemCSharp : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            // Returns false, where the before-batch item returns true.
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_BATCH_PROCESS_ITEM"; }
        }

        public string Name
        {
            get
            {
                return PriraVik.Languages.Resources.Resources.Link_Event_AFTER_BATCH_PROCESS_ITEM;
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read builds a fresh one-element array.
                List<CSharpScriptProperty> props = new List<CSharpScriptProperty>();
                CSharpScriptProperty CSScript1 = new CSharpScriptProperty();
                CSScript1.ObjectCastName = "reply";
                CSScript1.ObjectConstantID = "Object";
                CSScript1.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.ShipmentReply).FullName;
                CSScript1.SubPath = "";
                props.Add(CSScript1);
                return props.ToArray();
            }
        }

        public string MethodName
        {
            // Comes from the class name, so renaming the class changes this value.
            get { return typeof(AfterBatchProcessItemCSharp).Name; }
        }
    }
}
