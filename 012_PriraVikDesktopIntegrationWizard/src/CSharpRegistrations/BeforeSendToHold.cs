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
    /// C# user routine Before event call right before a shipment is sent to the hold file
    /// </summary>
    public class BeforeSendToHold : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key is matched exactly as written, including the word sent.
            get { return "before_sent_to_hold_20150319"; }
        }

        public string MethodName
        {
            // The method name says SentToHoldFile while the class says SendToHold; scripts bind to
            // the method name.
            get { return "BeforeSentToHoldFile"; }
        }

        public string Name
        {
            get { return "Shipping: Before Shipment Send To Hold"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Shipment information
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "shipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
                // Shipment resolves to the business object type through the Shipping import.
                csharpScriptProperty1.ObjectTypeFullName = typeof(Shipment).FullName;
                // An empty sub path passes the whole event object to the script.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
