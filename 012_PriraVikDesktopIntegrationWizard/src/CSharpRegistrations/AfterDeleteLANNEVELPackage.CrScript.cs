/*
 * Registers the after-delete hook for a LANNEVEL package, passing one Package object with an empty
 * SubPath. The class name, MethodName and Name use LANNEVEL, while EventListeningID keeps a
 * spelling of its own, so the ID string cannot be derived from the class name.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterDeleteLANNEVELPackage : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_DELETE_MPSPACKAGE_20150313";

        public string MethodName => "AfterDeleteLANNEVELPackage";

        public string Name => "Shipping: After Delete LANNEVEL Package";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty packageProperty = new CSharpScriptProperty();
                packageProperty.ObjectCastName = "package";
                packageProperty.ObjectConstantID = "Object";
                // No BusinessObjects.Shipping import is present here, so Package resolves from the
                // other imported namespaces.
                packageProperty.ObjectTypeFullName = typeof(Package).FullName;
                packageProperty.SubPath = "";
                returnList.Add(packageProperty);
                return returnList.ToArray();
            }
        }
    }
}
