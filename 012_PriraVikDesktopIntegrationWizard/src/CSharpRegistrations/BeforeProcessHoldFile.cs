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
    /// C# user routine Before event call right before a held shipment is processed from the hold file
    /// </summary>
    public class BeforeProcessHoldFile : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key is matched exactly, including its lower case form and date suffix.
            get { return "before_process_from_hold_20150319"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name.
            get { return "BeforeProcessHoldFile"; }
        }

        public string Name
        {
            get { return "Shipping: Before Process Hold Shipment"; }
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
                // Named heldShipment here, while the hold status hook exposes the same type as
                // shipment; scripts must use the name of their own hook.
                csharpScriptProperty1.ObjectCastName = "heldShipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
                csharpScriptProperty1.ObjectTypeFullName = typeof(HoldFileShipment).FullName;
                // An empty sub path passes the whole event object to the script.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
