/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with
 * one Shipment input cast as shipment. The batch error registrations pass four inputs under named
 * SubPaths, but this one passes only the shipment with an empty SubPath.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeBatchItem : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_BEFORE_BATCH_20150313";
            }
        }

        public string MethodName
        {
            // The method name differs from the class name: it is BeforeBatchProcessItem, not
            // BeforeBatchItem.
            get { return "BeforeBatchProcessItem"; }
        }

        public string Name
        {
            get { return "Shipping: Before Batch Process Shipment"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Rebuilt on each read, so callers never share the returned array.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "shipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Shipment).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
