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
    /// C# user routine Before event call right before a Shipping LANNEVEL Edit Package call
    /// </summary>
    public class BeforeEditLANNEVEL : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The event key must match what the Shipping module raises before an LANNEVEL package edit.
            get { return "Shipping_BEFORE_EDITMPS_PACKAGE_20150313"; }
        }

        public string MethodName
        {
            // The method name differs from the class name; user scripts bind to this name, not to
            // the class.
            get { return "BeforeEditLANNEVELPackage"; }
        }

        public string Name
        {
            get { return "Shipping: Before LANNEVEL Edit Package"; }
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
                // An empty sub path hands the whole event object to the script as the Package, not
                // one of its members.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
