/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing two inputs: the shipment and the current package. BeforeShipmentPackageProcessed
 * declares the same two entries in the same order, and only the IDs and names differ.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeCreateShipment : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_CREATE_SHIPMENT_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeCreateShipment"; }
        }

        public string Name
        {
            get { return "Shipping: Before Create Shipment"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Built fresh on each read, so the two-entry array returned belongs to the caller
                // alone.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // Both entries share ObjectConstantID "Object" and are told apart by SubPath,
                // Shipment here and Package next. Both SubPaths are capitalised, unlike the
                // lower-case SubPaths of the batch error registrations.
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
