/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with
 * one input: a Package under the cast name package. Properties builds a one-entry array anew on
 * each read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;

    public class BeforeAddLANNEVELPackage : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            // True marks this as a before-event registration, and every registration here whose
            // name starts with Before returns true.
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_BEFORE_ADD_MPSPACKAGE_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddLANNEVELPackage"; }
        }

        public string Name
        {
            get { return "Shipping: Before LANNEVEL Add Package"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // SubPath is left empty for this single entry, unlike the batch error
                // registrations, which give each entry a named SubPath.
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
