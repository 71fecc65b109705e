using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before an IPD package / Shipment is deleted
    /// </summary>
    public class BeforeIPDDelete : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key is spelled DELET; it is matched as written, so correcting the spelling here
            // alone would stop the hook from firing.
            get { return "Shipping_BEFORE_IPD_DELET_20150313"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name for the delete stage.
            get { return "BeforeIPDDelete"; }
        }

        public string Name
        {
            get { return "Shipping: Before IPD Delete"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // IPD Event properties
                CSharpScriptProperty csharpScriptProperty = new CSharpScriptProperty();
                csharpScriptProperty.ObjectCastName = "ipdItem";
                csharpScriptProperty.ObjectConstantID = "Object";
                // Same ipdItem layout as the confirm and create hooks.
                csharpScriptProperty.ObjectTypeFullName = typeof(IPD).FullName;
                csharpScriptProperty.SubPath = "";
                properties.Add(csharpScriptProperty);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
