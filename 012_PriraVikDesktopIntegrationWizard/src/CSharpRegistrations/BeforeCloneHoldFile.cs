/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one Shipment input named heldShipment. Its event ID is a plain lower-case name, like
 * BeforeDeleteFromHold's, rather than the Shipping_ form with a numeric suffix that most
 * registrations here use.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeCloneHoldFile : ICSharpScriptActionItem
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
                return "before_duplicate_from_hold_event";
            }
        }

        public string MethodName
        {
            // The method name, BeforeCopyFromHold, differs from the class name.
            get { return "BeforeCopyFromHold"; }
        }

        public string Name
        {
            get { return "Shipping: Before Duplicate Shipment From Hold"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built on each read, and its single entry uses an empty SubPath.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "heldShipment",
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
