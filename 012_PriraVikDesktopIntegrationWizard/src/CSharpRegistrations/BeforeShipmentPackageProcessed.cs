/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing a shipment and the current package. Its two inputs match BeforeCreateShipment entry for
 * entry and in the same order, so both declare the cast names shipment and currentPackage.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeShipmentPackageProcessed : ICSharpScriptActionItem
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
                // Starts with upper-case SHIPPING_, where most IDs here use Shipping_.
                return "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803";
            }
        }

        public string MethodName
        {
            get { return "BeforeProcessPackage"; }
        }

        public string Name
        {
            get { return "Shipping: Before Process Package (fires after create shipment)"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A fresh two-entry list is built on each read, and ToArray hands back a copy the
                // caller owns.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // The SubPaths Shipment and, next, Package distinguish the two entries, which
                // share ObjectConstantID "Object".
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "shipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Shipment).FullName,
                    SubPath = "Shipment"
                });

                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "currentPackage",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Package).FullName,
                    SubPath = "Package"
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
