/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one Package input named package. It mirrors BeforeAddLANNEVELPackage, with the same
 * input and an event ID that differs only in DELETE versus ADD.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;

    public class BeforeDeleteLANNEVELPackage : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeDeleteLANNEVELPackage"; }
        }

        public string Name
        {
            get { return "Shipping: Before LANNEVEL Delete Package"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Built anew on each read, so callers get separate arrays.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // Package resolves through this file's using directives, and SubPath is empty.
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
