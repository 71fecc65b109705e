/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with
 * one CloseRequest input cast as closeRequest. Properties returns a one-entry array built fresh on
 * each read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeClose : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            // True, matching every other Before registration here.
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_BEFORE_CLOSE_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeClose"; }
        }

        public string Name
        {
            get { return "Shipping: Before Close"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // This is the only registration here typed CloseRequest; SubPath is empty and
                // ObjectConstantID is "Object".
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "closeRequest",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(CloseRequest).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
