/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one HoldFileShipment input named heldShipment. BeforeCloneHoldFile uses the same cast
 * name but declares the type Shipment.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeDeleteFromHold : ICSharpScriptActionItem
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
                // A lower-case event ID without the Shipping_ prefix or a numeric suffix, like the
                // clone-from-hold registration.
                return "before_delete_from_hold_event";
            }
        }

        public string MethodName
        {
            get { return "BeforeDeleteFromHold"; }
        }

        public string Name
        {
            get { return "Shipping: Before Delete From Hold"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new one-entry list is built on each read.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "heldShipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(HoldFileShipment).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
