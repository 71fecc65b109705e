using PriraVikBO = PriraVik.BusinessObjects;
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
    /// C# user routine Before event call right before a shipping module call to update the hold file status
    /// </summary>
    public class BeforeHoldFileStatusChanged : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // This key has no date suffix, unlike most keys here; it must still match what the
            // Shipping module raises exactly.
            get { return "before_hold_file_edit_status_comment"; }
        }

        public string MethodName
        {
            // The method name does not match the class name; scripts bind to this one.
            get { return "BeforeHoldFileEditStatus"; }
        }

        public string Name
        {
            get { return "Shipping: Before Hold Shipment Edit Status"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Held Shipment information
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "shipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
                // The object is typed as HoldFileShipment, not Shipment, so scripts see the hold
                // file form of the shipment.
                csharpScriptProperty1.ObjectTypeFullName = typeof(HoldFileShipment).FullName;
                // An empty sub path hands the whole event object to the script.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
