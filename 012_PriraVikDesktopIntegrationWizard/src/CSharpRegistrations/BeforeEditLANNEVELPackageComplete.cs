using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before a Shipping LANNEVEL Edit Package Complete call
    /// </summary>
    public class BeforeEditLANNEVELPackageComplete : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // Differs from the LANNEVEL edit key only by the COMPLETE part; the two hooks fire at
            // different points and must not share a key.
            get { return "Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name for the edit complete stage.
            get { return "BeforeEditLANNEVELPackageComplete"; }
        }

        public string Name
        {
            get { return "Shipping: Before LANNEVEL Edit Package Complete"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // LANNEVEL Edit Package specific properties
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "package";
                csharpScriptProperty1.ObjectConstantID = "Object";
                csharpScriptProperty1.ObjectTypeFullName = typeof(PriraVik.Shipping.Integration.Package).FullName;
                // An empty sub path passes the event object itself, typed as the integration
                // Package.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
