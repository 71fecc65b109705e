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
    /// C# user routine Before event call right before an IPD package / Shipment is confirmed
    /// </summary>
    public class BeforeIPDConfirm : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // Confirm, create and delete IPD hooks share one property layout and differ only in
            // this key and the method name.
            get { return "Shipping_BEFORE_IPD_CONFIRM_20150313"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name for the confirm stage.
            get { return "BeforeIPDConfirm"; }
        }

        public string Name
        {
            get { return "Shipping: Before IPD Confirm"; }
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
                // The whole event object is cast to IPD; the empty sub path below passes it
                // without selecting a member.
                csharpScriptProperty.ObjectTypeFullName = typeof(IPD).FullName;
                csharpScriptProperty.SubPath = "";
                properties.Add(csharpScriptProperty);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
