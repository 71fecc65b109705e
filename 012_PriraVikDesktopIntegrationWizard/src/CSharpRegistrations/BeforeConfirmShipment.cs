/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one Shipment input named shipment with an empty SubPath. BeforeCreateShipment, by
 * contrast, passes both a shipment and a package under named SubPaths.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeConfirmShipment : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeConfirmShipment"; }
        }

        public string Name
        {
            get { return "Shipping: Before Confirm Shipment"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read builds and returns a new one-element array.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // The same entry that BeforeBatchItem declares: cast name shipment, with the type
                // taken from typeof(Shipment).FullName.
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
