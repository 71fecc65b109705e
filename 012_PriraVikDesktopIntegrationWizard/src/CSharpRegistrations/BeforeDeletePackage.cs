/*
 * Declares the before-event scripting registration for package deletion. Read-only members return
 * fixed strings and a BeforeEvent flag of true, and the Properties getter describes four values a
 * user C# routine can use. Each description pairs a variable name, the constant ID "Object", a
 * runtime type name and a sub-path string. The class keeps no state, so its members can be read in
 * any order and any number of times.
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine to generate a BeforeDeletePackage call from the Shipping module
    /// </summary>
    public class BeforeDeletePackage : ICSharpScriptActionItem 
    {
        #region ICSharpScriptActionItem Members

        /// <summary>
        /// Fixed at true on every read, as in every other registration in this folder.
        /// </summary>
        public bool BeforeEvent 
        { 
            get { return true; } 
        }

        /// <summary>
        /// Returned verbatim. Editing this key changes which event this registration reports, and
        /// no other registration shown here uses the same key.
        /// </summary>
        public string EventListeningID 
        { 
            get { return "Shipping_BEFORE_DELETE_PACKAGE_20150313"; } 
        }

        public string MethodName 
        { 
            get { return "BeforeDeletePackage"; } 
        }

        public string Name 
        { 
            get { return "Shipping: Before Delete Package"; } 
        }

        public CSharpScriptProperty[] Properties 
        {
            // Built anew on each read, with new list and entry objects, so a caller that changes
            // the returned array or its entries does not affect the next read. Entries come back
            // in the order they are added, four in total.
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Delete Package specific properties
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "confirmedPackage";
                csharpScriptProperty1.ObjectConstantID = "Object";
                // typeof(bool).FullName yields "System.Boolean", so the type is recorded as a name
                // string rather than as a Type object.
                csharpScriptProperty1.ObjectTypeFullName = typeof(bool).FullName;
                // The sub-path is a separate literal from the cast name; here they differ only in
                // the case of the first letter, and renaming one leaves the other unchanged.
                csharpScriptProperty1.SubPath = "ConfirmedPackage";
                properties.Add(csharpScriptProperty1);

                // Delete Package specific properties
                CSharpScriptProperty csharpScriptProperty2 = new CSharpScriptProperty();
                csharpScriptProperty2.ObjectCastName = "trackingNumber";
                csharpScriptProperty2.ObjectConstantID = "Object";
                // Same shape as the first entry but typed as "System.String"; the next two entries
                // repeat this pattern with their own names.
                csharpScriptProperty2.ObjectTypeFullName = typeof(string).FullName;
                csharpScriptProperty2.SubPath = "TrackingNumber";
                properties.Add(csharpScriptProperty2);

                // Delete Package specific properties
                CSharpScriptProperty csharpScriptProperty3 = new CSharpScriptProperty();
                csharpScriptProperty3.ObjectCastName = "masterTrackingNumber";
                csharpScriptProperty3.ObjectConstantID = "Object";
                csharpScriptProperty3.ObjectTypeFullName = typeof(string).FullName;
                csharpScriptProperty3.SubPath = "MasterTrackingNumber";
                properties.Add(csharpScriptProperty3);

                // Delete Package specific properties
                CSharpScriptProperty csharpScriptProperty4 = new CSharpScriptProperty();
                csharpScriptProperty4.ObjectCastName = "openShipID";
                csharpScriptProperty4.ObjectConstantID = "Object";
                csharpScriptProperty4.ObjectTypeFullName = typeof(string).FullName;
                csharpScriptProperty4.SubPath = "OpenShipID";
                properties.Add(csharpScriptProperty4);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
