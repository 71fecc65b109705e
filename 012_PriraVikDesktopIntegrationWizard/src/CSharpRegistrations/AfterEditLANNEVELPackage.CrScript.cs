/*
 * Registers the after-edit hook for a LANNEVEL package with two inputs: the edited Package as
 * currentPackage and its position as packageIndex. It is one of several registrations whose
 * MethodName differs from the class name, and Properties rebuilds both descriptors on every get.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterEditLANNEVELPackage : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_EDIT_MPSPACKAGE_20150313";

        /// <summary>
        /// The method name is "AfterEditPackage", not "AfterEditLANNEVELPackage". Scripts are looked up
        /// by this exact name.
        /// </summary>
        public string MethodName => "AfterEditPackage";

        public string Name => "Shipping: After Edit LANNEVEL Package";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty packageProperty = new CSharpScriptProperty();
                // The cast name currentPackage differs from the SubPath package; the two are kept
                // as separate strings.
                packageProperty.ObjectCastName = "currentPackage";
                packageProperty.ObjectConstantID = "Object";
                packageProperty.ObjectTypeFullName = typeof(Package).FullName;
                packageProperty.SubPath = "package";
                returnList.Add(packageProperty);
                CSharpScriptProperty packageIndexProperty = new CSharpScriptProperty();
                packageIndexProperty.ObjectCastName = "packageIndex";
                packageIndexProperty.ObjectConstantID = "Object";
                // typeof(int).FullName is System.Int32, so the index is described as a 32-bit
                // integer.
                packageIndexProperty.ObjectTypeFullName = typeof(int).FullName;
                packageIndexProperty.SubPath = "packageIndex";
                returnList.Add(packageIndexProperty);
                // Two entries: the package, then its index.
                return returnList.ToArray();
            }
        }
    }
}
