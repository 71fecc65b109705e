/*
 * Declares an after-event script action (BeforeEvent returns false) raised after clearing the ship
 * screen, giving the script one string, screenName. Properties allocates a new one-element array
 * on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using System.Windows;
using PriraVik.DataHelpers;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterClearShipScreen : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            // Literal key, returned unchanged on every read.
            get { return "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313"; }
        }

        public string MethodName
        {
            get { return "AfterClearShipScreen"; }
        }

        public string Name
        {
            get { return "Shipping: After Clear Ship Screen"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty screenName = new CSharpScriptProperty();
                screenName.ObjectCastName = "screenName";
                screenName.ObjectConstantID = "Object";
                // typeof(string).FullName is "System.String", so the script receives the screen
                // name as a plain string rather than a business object.
                screenName.ObjectTypeFullName = typeof(string).FullName;
                // Empty SubPath, like the other single-input registrations.
                screenName.SubPath = "";
                ScriptProperties.Add(screenName);
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
