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
    /// C# user routine Before event call right before an IPD package / Shipment is created
    /// </summary>
    public class BeforeIPDCreate : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key must match what the Shipping module raises before an IPD create.
            get { return "Shipping_BEFORE_IPD_CREATE_20150313"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name for the create stage.
            get { return "BeforeIPDCreate"; }
        }

        public string Name
        {
            get { return "Shipping: Before IPD Create"; }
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
                // Same ipdItem layout as the confirm and delete hooks, so one script body can read
                // all three.
                csharpScriptProperty.ObjectTypeFullName = typeof(IPD).FullName;
                csharpScriptProperty.SubPath = "";
                properties.Add(csharpScriptProperty);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
