/*
 * Declares a script action item that is not a before-event, since BeforeEvent returns false. Its
 * script receives one input, the current Package, cast under the name currentPackage. Every member
 * returns a constant except Properties, which builds a new one-element array on each read, so a
 * caller that edits the array cannot affect the next read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using System.Windows;
using PriraVik.DataHelpers;
using PriraVik.Shipping.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterAddLANNEVELPackage : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "Shipping_AFTER_ADD_MPSPACKAGE_20150313"; }
        }

        public string MethodName
        {
            get { return "AfterAddLANNEVELPackage"; }
        }

        public string Name
        {
            get { return "Shipping: After Add LANNEVEL Package To Shipment"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty currentPackage = new CSharpScriptProperty();
                currentPackage.ObjectCastName = "currentPackage";
                currentPackage.ObjectConstantID = "Object";
                // Stores the type's FullName string, not the Type object, so only the
                // namespace-qualified name of Package travels with the property.
                currentPackage.ObjectTypeFullName = typeof(PriraVik.Shipping.Integration.Package).FullName;
                currentPackage.SubPath = "";
                ScriptProperties.Add(currentPackage);
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
