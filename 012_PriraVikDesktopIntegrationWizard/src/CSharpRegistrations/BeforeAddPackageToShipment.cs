/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one Package input named package. Its input matches BeforeAddLANNEVELPackage entry for
 * entry, while the event ID, method name and display name differ.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;

    public class BeforeAddPackageToShipment : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddPackageToShipment"; }
        }

        public string Name
        {
            get { return "Shipping: Before Add Package To Shipment"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Built fresh on each read, so the one-entry array returned is never shared
                // between callers.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // Package resolves through this file's using directives, and SubPath is empty for
                // this lone entry.
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "package",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Package).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
